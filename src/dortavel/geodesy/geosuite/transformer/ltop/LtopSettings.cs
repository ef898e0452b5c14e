using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

using dortavel.geodesy.geosuite.transformer.Properties;
using System.Web;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    /// <summary>
    /// Klasse für die Parameter von LTOP
    /// </summary>
    [Serializable()]
    public class LtopSettings : TransformerSettings
    {
        #region variables

        /// <summary>
        /// Backs WriteReport; starts as true, so a new settings object requests a report until a
        /// caller switches it off.
        /// </summary>
        private bool _writeReport = true;
        /// <summary>
        /// Stays Undefined until a caller sets SurveyApplication or FromDat derives it at the end
        /// of a successful parse; ToDat consults it when it chooses the coordinate-system code.
        /// </summary>
        private SurveyType _surveyType = SurveyType.Undefined;
        /// <summary>
        /// Each parameter object starts with its own constructor defaults. Once FromDat has opened
        /// its file it replaces all six with new instances, so a reference obtained earlier through
        /// one of the properties no longer reflects these settings afterwards.
        /// </summary>
        private LtopAdjustment _adjustmentConfiguration = new LtopAdjustment();
        private LtopDatum _datum = new LtopDatum();
        private LtopFunctional _funcModel = new LtopFunctional();
        private LtopStochastic _stochModel = new LtopStochastic();
        private LtopQualityReliability _qualityReliability = new LtopQualityReliability();
        private LtopOutput _output = new LtopOutput();
        /// <summary>
        /// Backs GenerateDifferencesFile and starts as true.
        /// </summary>
        private bool _generateDiffFile = true;

        /// <summary>
        /// Dataset label, null until set. GetDatasetName returns it unchanged and ToDetailedString
        /// prints it only when it is neither null nor blank.
        /// </summary>
        private string _datasetName;

        /// <summary>
        /// Pfadname zur Messungsdatei der Ausgleichung. Wird beim Einlesen einer DAT-Datei gesetzt und beim Schreiben verwendet, falls keine Messungsdatei übergeben wird.
        /// </summary>
        public string _measuresFile = null;
        /// <summary>
        /// Pfadname zur Messungsdatei bei der allfällig zu wiederholenden freigelagerten Ausgleichung (null, falls keine vorhanden ist).
        /// </summary>
        public string _measuresFileFreeAdj = null;

        /// <summary>
        /// Backs ComputeSupportPointsDifferences; as a bool field without initializer it starts as
        /// false.
        /// </summary>
        private bool _computeSuppPtsDiff;

        #endregion

        #region properties

        /// <summary>
        /// Eigenschaft die bestimmt, ob ein Report nach der Transformation geschrieben werden soll
        /// </summary>
        public Boolean WriteReport
        {
            get
            {
                return _writeReport;
            }
            set
            {
                _writeReport = value;
            }
        }
        /// <summary>
        /// Eigenschaften des Datensatzes
        /// </summary>
        public string DatasetName
        {
            get
            {
                return _datasetName;
            }
            set
            {
                _datasetName = value;
            }
        }

        /// <summary>
        /// Eigenschaft die bestimmt, ob eine Diff Datei geschrieben wird.
        /// </summary>
        public Boolean GenerateDifferencesFile
        {
            get
            {
                return _generateDiffFile;
            }
            set
            {
                _generateDiffFile = value;
            }
        }

        /// <summary>
        /// Eigenschaft die bestimmt, ob auch Differenzen für Stützpunkte angegeben werden sollen.
        /// </summary>
        public Boolean ComputeSupportPointsDifferences
        {
            get
            {
                return _computeSuppPtsDiff;
            }
            set
            {
                _computeSuppPtsDiff = value;
            }
        }

        /// <summary>
        /// Messungsdatei für die L03-Berechnung (LTOP)
        /// </summary>
        public string MeasuresFile
        {
            // Shares its backing field with the public _measuresFile, so the field and this
            // property always show the same path.
            get { return _measuresFile; }
            set { _measuresFile = value; }
        }

        /// <summary>
        /// Pfadname zur Messungsdatei bei der allfällig zu wiederholenden freigelagerten Ausgleichung (null, falls keine vorhanden ist).
        /// </summary>
        public string MeasuresFileForFreeAdjustment
        {
            get { return _measuresFileFreeAdj; }
            set { _measuresFileFreeAdj = value; }
        }


        /// <summary>
        /// Art der Vermessung
        /// </summary>
        public SurveyType SurveyApplication
        {
            // FromDat overwrites this value at the end of every parse that gets that far, so a
            // value set here before reading a file does not survive the read.
            get { return _surveyType; }
            set { _surveyType = value; }
        }
        /// <summary>
        /// Einstellungen zur Ausgleichung
        /// </summary>
        public LtopAdjustment AdjustmentConfiguration
        {
            get { return _adjustmentConfiguration; }
            // Stores the passed object itself, so the caller and these settings share one instance
            // until FromDat replaces it with a new one.
            set { _adjustmentConfiguration = value; }
        }
        /// <summary>
        /// Definition des Datums
        /// </summary>
        public LtopDatum Datum
        {
            get { return _datum; }
            set { _datum = value; }
        }
        /// <summary>
        /// Funktionales Modell
        /// </summary>
        public LtopFunctional FunctionalModel
        {
            get { return _funcModel; }
            set { _funcModel = value; }
        }
        /// <summary>
        /// Stochastisches Modell
        /// </summary>
        public LtopStochastic StochasticModel
        {
            get { return _stochModel; }
            set { _stochModel = value; }
        }
        /// <summary>
        /// Ausgleichungskontrolle
        /// </summary>
        public LtopQualityReliability QualityReliability
        {
            get { return _qualityReliability; }
            set { _qualityReliability = value; }
        }
        /// <summary>
        /// Ausgabe
        /// </summary>
        public LtopOutput OutputSettings
        {
            get { return _output; }
            set { _output = value; }
        }

        #endregion

        #region parameters comparison

        /// <summary>
        /// Dient zum Vergleichen von LTOP-Parametern.
        /// </summary>
        /// <param name="obj">Die LtopSettings-Objekt, das mit der Instanz verglichen wird</param>
        /// <returns>0 bei gleichen Parametern, sonst -1</returns>
        public override int CompareTo(object obj)
        {
            // Any exception inside the comparison, such as an obj that is not an LtopSettings
            // (invalid cast), a null obj (null reference on first member access) or a null or too
            // short array in either instance, ends in the catch at the bottom and yields -1.
            try
            {
                // The method only answers equal (0) or not equal (-1); it never returns a positive
                // value, so it expresses equality rather than an ordering and cannot drive a sort.
                LtopSettings v1 = this;
                LtopSettings v2 = (LtopSettings)obj;

                // The checks are nested by parameter object in the order adjustment, datum,
                // functional model, stochastic model, quality and reliability, output; the first
                // level with any difference returns -1 and later levels are not evaluated. Two-
                // and three-element arrays are compared through explicit indexes, so every indexed
                // entry must exist in both instances.
                if (v1.SurveyApplication == v2.SurveyApplication &&
                    v1.AdjustmentConfiguration.AdjustType == v2.AdjustmentConfiguration.AdjustType &&
                    v1.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry == v2.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry &&
                    v1.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName[0] == v2.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName[0] && // [2]
                    v1.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName[1] == v2.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName[1] && // [2]
                    v1.AdjustmentConfiguration.FreeAdjustDefinition.RefAziPointName == v2.AdjustmentConfiguration.FreeAdjustDefinition.RefAziPointName &&
                    v1.AdjustmentConfiguration.FreeAdjustDefinition.RefAziType == v2.AdjustmentConfiguration.FreeAdjustDefinition.RefAziType &&
                    v1.AdjustmentConfiguration.FreeAdjustDefinition.RefAziValue == v2.AdjustmentConfiguration.FreeAdjustDefinition.RefAziValue &&
                    v1.AdjustmentConfiguration.Preanalysis == v2.AdjustmentConfiguration.Preanalysis &&
                    v1.AdjustmentConfiguration.RobustCoefficient[0] == v2.AdjustmentConfiguration.RobustCoefficient[0] && // [2]
                    v1.AdjustmentConfiguration.RobustCoefficient[1] == v2.AdjustmentConfiguration.RobustCoefficient[1] && // [2]
                    v1.AdjustmentConfiguration.Iterations[0] == v2.AdjustmentConfiguration.Iterations[0] && // [2]
                    v1.AdjustmentConfiguration.Iterations[1] == v2.AdjustmentConfiguration.Iterations[1] && // [2]
                    v1.AdjustmentConfiguration.BreakOffLimit[0] == v2.AdjustmentConfiguration.BreakOffLimit[0] && // [2]
                    v1.AdjustmentConfiguration.BreakOffLimit[1] == v2.AdjustmentConfiguration.BreakOffLimit[1] // [2]
                   )
                {
                    // Name lists are compared in two steps: the lengths of all four lists here,
                    // then the names one by one in the loops below. Order matters, so the same
                    // names in a different order count as a difference.
                    if (v1.Datum.CoordinatesFilePath == v2.Datum.CoordinatesFilePath &&
                        v1.Datum.ReferenceSystemCode == v2.Datum.ReferenceSystemCode &&
                        v1.Datum.EllipsoidDefinition[0] == v2.Datum.EllipsoidDefinition[0] && // [2]
                        v1.Datum.EllipsoidDefinition[1] == v2.Datum.EllipsoidDefinition[1] && // [2]
                        v1.Datum.FundPointName == v2.Datum.FundPointName &&
                        v1.Datum.FundPointCoordinates[0] == v2.Datum.FundPointCoordinates[0] && // [2]
                        v1.Datum.FundPointCoordinates[1] == v2.Datum.FundPointCoordinates[1] && // [2]
                        v1.Datum.FundPointCoordinates[2] == v2.Datum.FundPointCoordinates[2] && // [2]
                        v1.Datum.ControlPointsNames[0].Length == v2.Datum.ControlPointsNames[0].Length && // [2]
                        v1.Datum.ControlPointsNames[1].Length == v2.Datum.ControlPointsNames[1].Length && // [2]
                        v1.Datum.VariablePointsNames[0].Length == v2.Datum.VariablePointsNames[0].Length && // [2]
                        v1.Datum.VariablePointsNames[1].Length == v2.Datum.VariablePointsNames[1].Length // [2]
                       )
                    {
                        // String != is an ordinal, case-sensitive value comparison; indexing v2
                        // with v1's bound is safe because the lengths were found equal above.
                        for (int i = 0; i < v1.Datum.ControlPointsNames[0].Length; ++i)
                        {
                            if (v1.Datum.ControlPointsNames[0][i] != v2.Datum.ControlPointsNames[0][i]) return -1;
                        }
                        for (int i = 0; i < v1.Datum.ControlPointsNames[1].Length; ++i)
                        {
                            if (v1.Datum.ControlPointsNames[1][i] != v2.Datum.ControlPointsNames[1][i]) return -1;
                        }
                        for (int i = 0; i < v1.Datum.VariablePointsNames[0].Length; ++i)
                        {
                            if (v1.Datum.VariablePointsNames[0][i] != v2.Datum.VariablePointsNames[0][i]) return -1;
                        }
                        for (int i = 0; i < v1.Datum.VariablePointsNames[1].Length; ++i)
                        {
                            if (v1.Datum.VariablePointsNames[1][i] != v2.Datum.VariablePointsNames[1][i]) return -1;
                        }

                        // A null session array counts as length 0, so a null array and an empty
                        // array compare as equal here and the loop below then runs zero times.
                        if (v1.FunctionalModel.AzimuthReduction == v2.FunctionalModel.AzimuthReduction &&
                            v1.FunctionalModel.ConsiderVerDevGeoidQuotes == v2.FunctionalModel.ConsiderVerDevGeoidQuotes &&
                            v1.FunctionalModel.DistanceReductionMode == v2.FunctionalModel.DistanceReductionMode &&
                            (v1.FunctionalModel.GnssSessionParam == null ? 0 : v1.FunctionalModel.GnssSessionParam.Length) == (v2.FunctionalModel.GnssSessionParam == null ? 0 : v2.FunctionalModel.GnssSessionParam.Length)) // [1]
                        {
                            // The same null-to-zero rule sets the loop bound, so a null array is
                            // never indexed. All nine parameter strings of a session must match
                            // position by position.
                            for (int i = 0; i < (v1.FunctionalModel.GnssSessionParam == null ? 0 : v1.FunctionalModel.GnssSessionParam.Length); ++i)
                            {
                                if (v1.FunctionalModel.GnssSessionParam[i].Name != v2.FunctionalModel.GnssSessionParam[i].Name ||
                                    v1.FunctionalModel.GnssSessionParam[i].TranslationE != v2.FunctionalModel.GnssSessionParam[i].TranslationE ||
                                    v1.FunctionalModel.GnssSessionParam[i].TranslationN != v2.FunctionalModel.GnssSessionParam[i].TranslationN ||
                                    v1.FunctionalModel.GnssSessionParam[i].TranslationH != v2.FunctionalModel.GnssSessionParam[i].TranslationH ||
                                    v1.FunctionalModel.GnssSessionParam[i].RotationE != v2.FunctionalModel.GnssSessionParam[i].RotationE ||
                                    v1.FunctionalModel.GnssSessionParam[i].RotationN != v2.FunctionalModel.GnssSessionParam[i].RotationN ||
                                    v1.FunctionalModel.GnssSessionParam[i].RotationH != v2.FunctionalModel.GnssSessionParam[i].RotationH ||
                                    v1.FunctionalModel.GnssSessionParam[i].ScaleEN != v2.FunctionalModel.GnssSessionParam[i].ScaleEN ||
                                    v1.FunctionalModel.GnssSessionParam[i].ScaleH != v2.FunctionalModel.GnssSessionParam[i].ScaleH) return -1;
                            }

                            // Scalar standard deviations are compared with exact double equality,
                            // so values that differ only in the last bits count as different. Each
                            // Groups…Array property returns a new array copied from its list on
                            // every access, including the accesses inside the loops that follow.
                            if (v1.StochasticModel.StdDevDirections == v2.StochasticModel.StdDevDirections &&
                                v1.StochasticModel.StdDevAzimuths == v2.StochasticModel.StdDevAzimuths &&
                                v1.StochasticModel.StdDevCentering == v2.StochasticModel.StdDevCentering &&
                                v1.StochasticModel.StdDevDistances[0] == v2.StochasticModel.StdDevDistances[0] && // [2]
                                v1.StochasticModel.StdDevDistances[1] == v2.StochasticModel.StdDevDistances[1] && // [2]
                                v1.StochasticModel.StdDevDistances[2] == v2.StochasticModel.StdDevDistances[2] && // [2]
                                v1.StochasticModel.StdDevGnssCoordinates[0] == v2.StochasticModel.StdDevGnssCoordinates[0] && // [2]
                                v1.StochasticModel.StdDevGnssCoordinates[1] == v2.StochasticModel.StdDevGnssCoordinates[1] && // [2]
                                v1.StochasticModel.StdDevPointsCoordinates[0] == v2.StochasticModel.StdDevPointsCoordinates[0] && // [2]
                                v1.StochasticModel.StdDevPointsCoordinates[1] == v2.StochasticModel.StdDevPointsCoordinates[1] && // [2]
                                v1.StochasticModel.StdDevVerticalAngles == v2.StochasticModel.StdDevVerticalAngles &&
                                v1.StochasticModel.StdDevDistancesAccessiblePts == v2.StochasticModel.StdDevDistancesAccessiblePts &&
                                v1.StochasticModel.StdDevDistancesInaccessiblePts == v2.StochasticModel.StdDevDistancesInaccessiblePts &&
                                v1.StochasticModel.StdDevHiHsDiffAccessiblePts == v2.StochasticModel.StdDevHiHsDiffAccessiblePts &&
                                v1.StochasticModel.StdDevHiHsDiffInaccessiblePts == v2.StochasticModel.StdDevHiHsDiffInaccessiblePts &&
                                v1.StochasticModel.StdDevHeightDiffLevelling == v2.StochasticModel.StdDevHeightDiffLevelling &&
                                v1.StochasticModel.ReciprocalHeightDifferencesHandling == v2.StochasticModel.ReciprocalHeightDifferencesHandling &&
                                v1.StochasticModel.NonReciprocalMultFactor == v2.StochasticModel.NonReciprocalMultFactor &&
                                v1.StochasticModel.RefractionCoefficient == v2.StochasticModel.RefractionCoefficient &&
                                v1.StochasticModel.StdDevRefraction == v2.StochasticModel.StdDevRefraction &&
                                v1.StochasticModel.GroupsDirectionsArray.Length == v2.StochasticModel.GroupsDirectionsArray.Length && // [1]
                                v1.StochasticModel.GroupsAzimuthsArray.Length == v2.StochasticModel.GroupsAzimuthsArray.Length && // [1]
                                v1.StochasticModel.GroupsDistancesArray.Length == v2.StochasticModel.GroupsDistancesArray.Length && // [1]
                                v1.StochasticModel.FixedAdditionConstantsArray.Length == v2.StochasticModel.FixedAdditionConstantsArray.Length && // [1]
                                v1.StochasticModel.FixedScaleCorrectionsArray.Length == v2.StochasticModel.FixedScaleCorrectionsArray.Length // [1]
                               )
                            {
                                // Group entries must match position by position, so the same
                                // groups stored in a different list order make the settings
                                // unequal. Ids and instrument names use ordinal string equality.
                                for (int i = 0; i < v1.StochasticModel.GroupsDirectionsArray.Length; ++i)
                                {
                                    if (v1.StochasticModel.GroupsDirectionsArray[i].GroupId != v2.StochasticModel.GroupsDirectionsArray[i].GroupId ||
                                        v1.StochasticModel.GroupsDirectionsArray[i].InstrumentName != v2.StochasticModel.GroupsDirectionsArray[i].InstrumentName ||
                                        v1.StochasticModel.GroupsDirectionsArray[i].StdDev != v2.StochasticModel.GroupsDirectionsArray[i].StdDev) return -1;
                                }
                                // Azimuth groups compare id, the unknown-parameter code and the
                                // standard deviation.
                                for (int i = 0; i < v1.StochasticModel.GroupsAzimuthsArray.Length; ++i)
                                {
                                    if (v1.StochasticModel.GroupsAzimuthsArray[i].GroupId != v2.StochasticModel.GroupsAzimuthsArray[i].GroupId ||
                                        v1.StochasticModel.GroupsAzimuthsArray[i].Unknown != v2.StochasticModel.GroupsAzimuthsArray[i].Unknown ||
                                        v1.StochasticModel.GroupsAzimuthsArray[i].StdDev != v2.StochasticModel.GroupsAzimuthsArray[i].StdDev) return -1;
                                }
                                // Distance groups compare id, instrument, addition-constant id,
                                // scale-correction id and the three coefficients A, B and C.
                                for (int i = 0; i < v1.StochasticModel.GroupsDistancesArray.Length; ++i)
                                {
                                    if (v1.StochasticModel.GroupsDistancesArray[i].GroupId != v2.StochasticModel.GroupsDistancesArray[i].GroupId ||
                                        v1.StochasticModel.GroupsDistancesArray[i].InstrumentName != v2.StochasticModel.GroupsDistancesArray[i].InstrumentName ||
                                        v1.StochasticModel.GroupsDistancesArray[i].AddConst != v2.StochasticModel.GroupsDistancesArray[i].AddConst ||
                                        v1.StochasticModel.GroupsDistancesArray[i].ScaleCorr != v2.StochasticModel.GroupsDistancesArray[i].ScaleCorr ||
                                        v1.StochasticModel.GroupsDistancesArray[i].A != v2.StochasticModel.GroupsDistancesArray[i].A ||
                                        v1.StochasticModel.GroupsDistancesArray[i].B != v2.StochasticModel.GroupsDistancesArray[i].B ||
                                        v1.StochasticModel.GroupsDistancesArray[i].C != v2.StochasticModel.GroupsDistancesArray[i].C) return -1;
                                }
                                // Fixed constants and corrections must agree in id, value type and
                                // value. An Unknown entry read by FromDat carries NaN, and NaN !=
                                // NaN is true, so two such entries take the return -1 path.
                                for (int i = 0; i < v1.StochasticModel.FixedAdditionConstantsArray.Length; ++i)
                                {
                                    if (v1.StochasticModel.FixedAdditionConstantsArray[i].GroupId != v2.StochasticModel.FixedAdditionConstantsArray[i].GroupId ||
                                        v1.StochasticModel.FixedAdditionConstantsArray[i].ValueType != v2.StochasticModel.FixedAdditionConstantsArray[i].ValueType ||
                                        v1.StochasticModel.FixedAdditionConstantsArray[i].Value != v2.StochasticModel.FixedAdditionConstantsArray[i].Value) return -1;
                                }
                                for (int i = 0; i < v1.StochasticModel.FixedScaleCorrectionsArray.Length; ++i)
                                {
                                    if (v1.StochasticModel.FixedScaleCorrectionsArray[i].GroupId != v2.StochasticModel.FixedScaleCorrectionsArray[i].GroupId ||
                                        v1.StochasticModel.FixedScaleCorrectionsArray[i].ValueType != v2.StochasticModel.FixedScaleCorrectionsArray[i].ValueType ||
                                        v1.StochasticModel.FixedScaleCorrectionsArray[i].Value != v2.StochasticModel.FixedScaleCorrectionsArray[i].Value) return -1;
                                }

                                // Confidence level, external reliability mode, the Wi, chi-squared
                                // and second-kind limits, tolerance level and point category must
                                // all match, together with the lengths of the four point-pair
                                // lists.
                                if (v1.QualityReliability.ConfidenceLevel == v2.QualityReliability.ConfidenceLevel &&
                                    v1.QualityReliability.ExternalReliabilityCalculation == v2.QualityReliability.ExternalReliabilityCalculation &&
                                    v1.QualityReliability.LimitWi[0] == v2.QualityReliability.LimitWi[0] && // [2]
                                    v1.QualityReliability.LimitWi[1] == v2.QualityReliability.LimitWi[1] && // [2]
                                    v1.QualityReliability.LimitChiSquared == v2.QualityReliability.LimitChiSquared &&
                                    v1.QualityReliability.LimitErrorSecondKind[0] == v2.QualityReliability.LimitErrorSecondKind[0] && // [2]
                                    v1.QualityReliability.LimitErrorSecondKind[1] == v2.QualityReliability.LimitErrorSecondKind[1] && // [2]
                                    v1.QualityReliability.ToleranceLevel == v2.QualityReliability.ToleranceLevel &&
                                    v1.QualityReliability.PointCategory == v2.QualityReliability.PointCategory &&
                                    v1.QualityReliability.RelativeErrorEllipses.Length == v2.QualityReliability.RelativeErrorEllipses.Length && // [1]
                                    v1.QualityReliability.RelativeReliabilityRectangles.Length == v2.QualityReliability.RelativeReliabilityRectangles.Length && // [1]
                                    v1.QualityReliability.RelativeErrorsAltimetry.Length == v2.QualityReliability.RelativeErrorsAltimetry.Length && // [1]
                                    v1.QualityReliability.RelativeReliabilitiesAltimetry.Length == v2.QualityReliability.RelativeReliabilitiesAltimetry.Length // [1]
                                   )
                                {
                                    // Each pair is compared through its first point name (element
                                    // [0]) with culture-sensitive string.CompareTo, in list order;
                                    // any non-zero result makes the settings unequal.
                                    for (int i = 0; i < v1.QualityReliability.RelativeErrorEllipses.Length; ++i)
                                    {
                                        if (v1.QualityReliability.RelativeErrorEllipses[i][0].CompareTo(v2.QualityReliability.RelativeErrorEllipses[i][0]) != 0) return -1;
                                    }
                                    for (int i = 0; i < v1.QualityReliability.RelativeReliabilityRectangles.Length; ++i)
                                    {
                                        if (v1.QualityReliability.RelativeReliabilityRectangles[i][0].CompareTo(v2.QualityReliability.RelativeReliabilityRectangles[i][0]) != 0) return -1;
                                    }
                                    for (int i = 0; i < v1.QualityReliability.RelativeErrorsAltimetry.Length; ++i)
                                    {
                                        if (v1.QualityReliability.RelativeErrorsAltimetry[i][0].CompareTo(v2.QualityReliability.RelativeErrorsAltimetry[i][0]) != 0) return -1;
                                    }
                                    for (int i = 0; i < v1.QualityReliability.RelativeReliabilitiesAltimetry.Length; ++i)
                                    {
                                        if (v1.QualityReliability.RelativeReliabilitiesAltimetry[i][0].CompareTo(v2.QualityReliability.RelativeReliabilitiesAltimetry[i][0]) != 0) return -1;
                                    }

                                    // Reaching this test means every earlier level matched; 0 is
                                    // returned only if language id, both title lines, the three
                                    // matrix flags, the PRN flag and the lines per page also
                                    // agree. Title lines use culture-sensitive CompareTo, and a
                                    // null title throws, which the catch turns into -1.
                                    if (v1.OutputSettings.LanguageId == v2.OutputSettings.LanguageId &&
                                        v1.OutputSettings.TitleLines[0].CompareTo(v2.OutputSettings.TitleLines[0]) == 0 && // [2]
                                        v1.OutputSettings.TitleLines[1].CompareTo(v2.OutputSettings.TitleLines[1]) == 0 && // [2]
                                        v1.OutputSettings.WriteNormalEquMatrices == v2.OutputSettings.WriteNormalEquMatrices &&
                                        v1.OutputSettings.WriteVarianceCovarMatrices == v2.OutputSettings.WriteVarianceCovarMatrices &&
                                        v1.OutputSettings.WriteCoefficientsMatrix == v2.OutputSettings.WriteCoefficientsMatrix &&
                                        v1.OutputSettings.WritePrnFile == v2.OutputSettings.WritePrnFile &&
                                        v1.OutputSettings.PrnLinesPerPage == v2.OutputSettings.PrnLinesPerPage
                                       ) return 0;
                                    else return -1;
                                }
                                else return -1;
                            }
                            else return -1;
                        }
                        else return -1;
                    }
                    else return -1;
                }
                else return -1;
            }
            catch (Exception) { return -1; }
        }

        #endregion

        #region TransformerTools

        /// <summary>
        /// Returns the raw field, so the result is null when no name was set.
        /// </summary>
        public override string GetDatasetName()
        {
            return _datasetName;
        }
        public override int CompatibilityWithRasterTransformation
        {
            get
            {
                return 2; // Referenzobjektstypen können nur sein RasterDifference oder None
            }
        }

        /// <summary>
        /// The short summary consists only of the adjustment summary built by
        /// LtopAdjustment.ToString.
        /// </summary>
        public override string ToString()
        {
            CultureInfo ci = new CultureInfo(MainForm.LangId, true);
            return "" + AdjustmentConfiguration.ToString();
        }
        /// <summary>
        /// Returns the LtopTransformer type that belongs to these settings.
        /// </summary>
        public override Type GetTransformerType()
        {
            return typeof(LtopTransformer);
        }

        /// <summary>
        /// Builds the report section by section (titles, dataset, configuration, datum, functional
        /// model, stochastic model, groups, reliability) in one string. Widths are multiples of
        /// padLeft: labels mostly fill 3, 4 or 5 times padLeft and value cells 2 times padLeft, so
        /// with padLeft 4 an indented label padded to 5*padLeft puts its value at column 24. Many
        /// label keys are used with PadRight, Length or Substring right after GetString, so those
        /// keys must exist in MainForm.LangResx, since a missing key returns null and the call then
        /// throws.
        /// </summary>
        public override string ToDetailedString(int padLeft, int lineWidth, bool writeFullPaths)
        {
            CultureInfo ci = new CultureInfo(MainForm.LangId, true);
            // Every row of the report ends with CRLF.
            string s = "";

            // Titel
            if (OutputSettings.TitleLines[0].Trim() != "" || OutputSettings.TitleLines[1].Trim() != "")
            {
                // The title block appears only if at least one title line is non-blank, and each
                // line only if it is non-blank itself. Trim on a null title would throw, so
                // TitleLines must hold two non-null strings, as the LtopOutput constructor sets
                // them.
                if (OutputSettings.TitleLines[0].Trim() != "")
                {
                    // Title labels are looked up with the culture built from MainForm.LangId,
                    // while the rest of the report uses MainForm.LangCulture.
                    s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblOutTitle1", ci).PadRight(3 * padLeft) + OutputSettings.TitleLines[0] + "\r\n";
                }
                if (OutputSettings.TitleLines[1].Trim() != "")
                {
                    s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblOutTitle2", ci).PadRight(3 * padLeft) + OutputSettings.TitleLines[1] + "\r\n";
                }
            }
            // Datasetname
            if (DatasetName != null && DatasetName.Trim() != "")
            {
                s += new string(' ', padLeft) + (MainForm.LangResx.GetString("main_colSetName", MainForm.LangCulture) + ":").PadRight(3 * padLeft) + DatasetName + "\r\n";
            }

            // Zahlenformate
            string coordF = "0", measDisF = "0", measGnssF = "0", diffMmF = "0", diffCcF = "0", groupsF = "0.00", stdDevF = "0.00";
            // Number formats start as '0' and gain a separator plus one '0' per configured
            // decimal, e.g. ReportDecimalsCoord 3 gives '0.000', so 12.34567 prints as 12.346; a
            // count of zero keeps '0' and rounds to whole units. The group and standard-deviation
            // formats stay fixed at two decimals.
            if (Settings.Default.ReportDecimalsCoord > 0) coordF += "." + new string('0', Settings.Default.ReportDecimalsCoord);
            if (Settings.Default.ReportDecimalsMeasM > 0) measDisF += "." + new string('0', Settings.Default.ReportDecimalsMeasM);
            if (Settings.Default.ReportDecimalsMeasG > 0) measGnssF += "." + new string('0', Settings.Default.ReportDecimalsMeasG);
            if (Settings.Default.ReportDecimalsDiffMm > 0) diffMmF += "." + new string('0', Settings.Default.ReportDecimalsDiffMm);
            if (Settings.Default.ReportDecimalsDiffCc > 0) diffCcF += "." + new string('0', Settings.Default.ReportDecimalsDiffCc);

            // Konfiguration -6 Tabs
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_tabConfig", MainForm.LangCulture) + "\r\n" +
                          new string(' ', padLeft) + new string('-', MainForm.LangResx.GetString("para_tabConfig", MainForm.LangCulture).Length) + "\r\n\r\n";
            // Header row: the planimetry heading starts at 6*padLeft and fills 2*padLeft, so both
            // headings sit over the value columns of the rows below, which start at 6*padLeft
            // (padLeft indent plus a 5*padLeft label) and 8*padLeft.
            s += new string(' ', 6 * padLeft) + MainForm.LangResx.GetString("para_lblConfigPla", MainForm.LangCulture).PadRight(2 * padLeft) + MainForm.LangResx.GetString("para_lblConfigAlt", MainForm.LangCulture) + "\r\n";

            // A dimension whose adjustment type is None gets an empty cell in the preanalysis,
            // robust, iteration and break-off rows below.
            bool hasPla = AdjustmentConfiguration.AdjustType[0] != LtopSettings.LtopAdjustment.AdjustmentType.None;
            bool hasAlt = AdjustmentConfiguration.AdjustType[1] != LtopSettings.LtopAdjustment.AdjustmentType.None;

            // Ausgleichungsart und Spezial
            s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpAdjType", MainForm.LangCulture) + ":").PadRight(5 * padLeft) +
                MainForm.LangResx.GetString("para_cboAdjTypePla" + ((int)AdjustmentConfiguration.AdjustType[0]), MainForm.LangCulture).PadRight(2 * padLeft) +
                MainForm.LangResx.GetString("para_cboAdjTypeAlt" + ((int)AdjustmentConfiguration.AdjustType[1]), MainForm.LangCulture) + "\r\n";
            // The adjustment-type row above builds resource keys from the enum value, e.g. Free
            // (2) gives 'para_cboAdjTypePla2'. The free-definition row appears only if at least
            // one dimension is Free; the other cell then shows '-'.
            if (AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.Free || AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.Free)
            {
                s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpAdjFreeDef", MainForm.LangCulture) + ":").PadRight(5 * padLeft);
                if (AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.Free)
                {
                    // Manual has the value -1, which yields the key suffix '-1', e.g.
                    // 'para_cboAdjFreeModePla-1'.
                    s += MainForm.LangResx.GetString("para_cboAdjFreeModePla" + ((int)AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry), MainForm.LangCulture).PadRight(2 * padLeft);
                }
                else
                {
                    s += "-".PadRight(2 * padLeft);
                }
                if (AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.Free)
                {
                    s += MainForm.LangResx.GetString("para_cboAdjFreeModeAlt" + ((int)AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModeAltimetry), MainForm.LangCulture) + "\r\n";
                }
                else
                {
                    s += "-" + "\r\n";
                }
            }

            // Preanalyse
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblPreana", MainForm.LangCulture).PadRight(5 * padLeft);
            // Preanalysis is one flag for both dimensions, so both cells show the same answer
            // whenever both dimensions are adjusted. Without planimetry the cell is filled with
            // 2*padLeft spaces to keep the altimetry answer aligned.
            if (hasPla)
            {
                s += (AdjustmentConfiguration.Preanalysis) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture).PadRight(2 * padLeft) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture).PadRight(2 * padLeft);
            }
            else
            {
                s += new string(' ', 2 * padLeft);
            }
            if (hasAlt)
            {
                s += (AdjustmentConfiguration.Preanalysis) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture);
            }

            // Robust
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblRobust", MainForm.LangCulture).Substring(0, MainForm.LangResx.GetString("para_lblRobust", MainForm.LangCulture).IndexOf(" / ")).PadRight(5 * padLeft);
            // The robust label built above is cut before its ' / ' separator; if the resource text
            // lacks ' / ', IndexOf returns -1 and Substring throws. Robust estimation is reported
            // as yes for a coefficient above 0 and no for 0 or less.
            if (hasPla)
            {
                s += (AdjustmentConfiguration.RobustCoefficient[0] > 0) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture).PadRight(2 * padLeft) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture).PadRight(2 * padLeft);
            }
            else
            {
                s += new string(' ', 2 * padLeft);
            }
            if (hasAlt)
            {
                s += (AdjustmentConfiguration.RobustCoefficient[1] > 0) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture);
            }

            // Iterationen
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblIterations", MainForm.LangCulture).PadRight(5 * padLeft);
            // Iteration counts use default int formatting.
            if (hasPla)
            {
                s += AdjustmentConfiguration.Iterations[0].ToString().PadRight(2 * padLeft);
            }
            else
            {
                s += new string(' ', 2 * padLeft);
            }
            if (hasAlt)
            {
                s += AdjustmentConfiguration.Iterations[1].ToString().PadRight(2 * padLeft);
            }

            // Abbruchgrenze
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblBreakOff", MainForm.LangCulture).Replace(" [mm]", "").PadRight(5 * padLeft);
            // The break-off label loses its ' [mm]' suffix and the unit is appended after the
            // value instead, formatted with the mm-differences format, e.g. 20 with two decimals
            // prints '20.00 mm'.
            if (hasPla)
            {
                s += (AdjustmentConfiguration.BreakOffLimit[0].ToString(diffMmF) + " mm").PadRight(2 * padLeft);
            }
            else
            {
                s += new string(' ', 2 * padLeft);
            }
            if (hasAlt)
            {
                s += AdjustmentConfiguration.BreakOffLimit[1].ToString(diffMmF) + " mm";
            }

            // Datum
            s += "\r\n\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_tabDatum", MainForm.LangCulture) + "\r\n" +
                          new string(' ', padLeft) + new string('-', MainForm.LangResx.GetString("para_tabDatum", MainForm.LangCulture).Length) + "\r\n\r\n";
            // Koordinatendatei
            s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpCoordFile", MainForm.LangCulture) + ":").PadRight(3 * padLeft) + Datum.CoordinatesFilePath + "\r\n";
            // Koordinatenreferenzsystem
            if (Datum.ReferenceSystemCode == null)
            {
                // A null reference system code means a user-defined ellipsoid. The label is the
                // part of 'para_cboRefSysOther' inside parentheses: for a text 'X (Y)' Substring
                // keeps 'Y)' and TrimEnd drops ')'. Without '(' IndexOf returns -1, so the whole
                // text is kept apart from trailing ')'.
                string r = MainForm.LangResx.GetString("para_cboRefSysOther", MainForm.LangCulture);
                r = r.Substring(r.IndexOf("(") + 1).TrimEnd(new char[] { ')' });
                // The semi-major axis uses the distance format, while the second ellipsoid value
                // is always printed with twelve decimals.
                s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpProj", MainForm.LangCulture) + ":").PadRight(3 * padLeft) + r +
                     "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("lblEllipsoid", MainForm.LangCulture) +
                     "\r\n" + new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblEllipsoidA", MainForm.LangCulture).PadRight(2 * padLeft) + Datum.EllipsoidDefinition[0].ToString(measDisF) +
                     "\r\n" + new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblEllipsoidE2", MainForm.LangCulture).PadRight(2 * padLeft) + Datum.EllipsoidDefinition[1].ToString("0.000000000000") + "\r\n";
            }
            else
            {
                // For a known code the report shows the full text of the first numbered resource
                // 'para_cboRefSys0', 'para_cboRefSys1', and so on, that starts with the code.
                s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpProj", MainForm.LangCulture) + ":").PadRight(3 * padLeft);
                // The loop runs until GetString returns null for the first missing index; if no
                // entry starts with the code, nothing follows the label. StartsWith with a string
                // argument is culture-sensitive and case-sensitive.
                for (int i = 0; true; ++i)
                {
                    string r = MainForm.LangResx.GetString("para_cboRefSys" + i, MainForm.LangCulture);
                    if (r == null) break;
                    if (r.StartsWith(Datum.ReferenceSystemCode))
                    {
                        s += r; break;
                    }
                }
                s += "\r\n";
            }

            // Fundpunkt
            s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpFundPoint", MainForm.LangCulture) + ":").PadRight(3 * padLeft);
            // The fund point name is printed only when non-blank, while the three coordinates are
            // printed in every case.
            if (Datum.FundPointName != null && Datum.FundPointName.Trim() != "")
            {
                s += Datum.FundPointName;
            }
            // j is the widest of the three formatted coordinates, so PadLeft(j) right-aligns them.
            // With format '0.000', E 1234.5 gives '1234.500' (8 characters) and H 0 gives '0.000'
            // (5), so H receives 3 leading spaces.
            int j = Datum.FundPointCoordinates[0].ToString(coordF).Length;
            if (Datum.FundPointCoordinates[1].ToString(coordF).Length > j) j = Datum.FundPointCoordinates[1].ToString(coordF).Length;
            if (Datum.FundPointCoordinates[2].ToString(coordF).Length > j) j = Datum.FundPointCoordinates[2].ToString(coordF).Length;
            // Coordinate labels lose their ' [m]' suffix and ' m' is appended after each value
            // instead.
            s += "\r\n" + new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblFundPtE", MainForm.LangCulture).Replace(" [m]", "").PadRight(2 * padLeft) + Datum.FundPointCoordinates[0].ToString(coordF).PadLeft(j) + " m" +
                 "\r\n" + new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblFundPtN", MainForm.LangCulture).Replace(" [m]", "").PadRight(2 * padLeft) + Datum.FundPointCoordinates[1].ToString(coordF).PadLeft(j) + " m" +
                 "\r\n" + new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblFundPtH", MainForm.LangCulture).Replace(" [m]", "").PadRight(2 * padLeft) + Datum.FundPointCoordinates[2].ToString(coordF).PadLeft(j) + " m" + "\r\n";
            // Zwangspunkte
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("draw_horizControlPts", MainForm.LangCulture) + ":" + "\r\n";
            // The point lists need ControlPointsNames and VariablePointsNames to hold two non-null
            // arrays each; the default LtopDatum leaves both null, and indexing null throws. Each
            // name goes on its own row, indented by 4*padLeft.
            List<string> conHzNames = new List<string>(Datum.ControlPointsNames[0]);
            for (int i = 0; i < conHzNames.Count; ++i) s += new string(' ', 4 * padLeft) + conHzNames[i] + "\r\n";
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("draw_vertControlPts", MainForm.LangCulture) + ":" + "\r\n";
            List<string> conAltNames = new List<string>(Datum.ControlPointsNames[1]);
            for (int i = 0; i < conAltNames.Count; ++i) s += new string(' ', 4 * padLeft) + conAltNames[i] + "\r\n";
            // Neupunkte
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("draw_horizVariablePts", MainForm.LangCulture) + ":" + "\r\n";
            List<string> varHzNames = new List<string>(Datum.VariablePointsNames[0]);
            for (int i = 0; i < varHzNames.Count; ++i) s += new string(' ', 4 * padLeft) + varHzNames[i] + "\r\n";
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("draw_vertVariablePts", MainForm.LangCulture) + ":" + "\r\n";
            List<string> varAltNames = new List<string>(Datum.VariablePointsNames[1]);
            for (int i = 0; i < varAltNames.Count; ++i) s += new string(' ', 4 * padLeft) + varAltNames[i] + "\r\n";

            // Funktionales Modell -5 Tabs
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_tabFunctional", MainForm.LangCulture) + "\r\n" +
                          new string(' ', padLeft) + new string('-', MainForm.LangResx.GetString("para_tabFunctional", MainForm.LangCulture).Length) + "\r\n\r\n";
            // Azimut-Reduktion
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_chkAziRed", MainForm.LangCulture) + ":" + "\r\n" + new string(' ', 4 * padLeft) + ((FunctionalModel.AzimuthReduction) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture)) + "\r\n" +
                 // Vertikale Lotabweichung / Geoidhöhe
                 new string(' ', padLeft) + MainForm.LangResx.GetString("para_chkVertDevGeoid", MainForm.LangCulture) + ":" + "\r\n" + new string(' ', 4 * padLeft) + ((FunctionalModel.ConsiderVerDevGeoidQuotes) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture)) + "\r\n" +
                 // Streckenreduktion
                 new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblDistRed", MainForm.LangCulture).PadRight(3 * padLeft) + MainForm.LangResx.GetString("para_cboDistRed" + ((int)FunctionalModel.DistanceReductionMode), MainForm.LangCulture) + "\r\n";
            // GNSS-Parameter
            s += new string(' ', padLeft) + HttpUtility.HtmlDecode(MainForm.LangResx.GetString("html_gnssParam", MainForm.LangCulture) + ":").PadRight(3 * padLeft);
            // GNSS sessions are listed as a table when at least one exists, otherwise a single '-'
            // follows the label. The label above goes through HtmlDecode, so HTML entities in its
            // resource text become plain characters.
            if (FunctionalModel.GnssSessionParam != null && FunctionalModel.GnssSessionParam.Length > 0)
            {
                // Nine column headings; their order matches the rows below and the field order of
                // a 06GPS line in ToDat: name, translations E and N, rotation H, scale EN,
                // translation H, rotations N and E, scale H.
                s += MainForm.LangResx.GetString("para_colGnss1", MainForm.LangCulture).PadRight(padLeft) + MainForm.LangResx.GetString("para_colGnss2", MainForm.LangCulture).PadRight(padLeft) + MainForm.LangResx.GetString("para_colGnss3", MainForm.LangCulture).PadRight(padLeft) +
                                MainForm.LangResx.GetString("para_colGnss4", MainForm.LangCulture).PadRight(padLeft) + MainForm.LangResx.GetString("para_colGnss5", MainForm.LangCulture).PadRight(2 * padLeft) + MainForm.LangResx.GetString("para_colGnss6", MainForm.LangCulture).PadRight(padLeft) +
                                MainForm.LangResx.GetString("para_colGnss7", MainForm.LangCulture).PadRight(padLeft) + MainForm.LangResx.GetString("para_colGnss8", MainForm.LangCulture).PadRight(padLeft) + MainForm.LangResx.GetString("para_colGnss9", MainForm.LangCulture).PadRight(2 * padLeft) + "\r\n";

                for (int i = 0; i < FunctionalModel.GnssSessionParam.Length; ++i)
                {
                    // Blank parameter strings are shown as '-'. Trim on a null parameter would
                    // throw, so every session needs non-null strings, as FromDat creates them.
                    string translationE = "-", translationN = "-", translationH = "-", rotationE = "-", rotationN = "-", rotationH = "-", scaleEN = "-", scaleH = "-";
                    if (FunctionalModel.GnssSessionParam[i].TranslationE.Trim() != "") translationE = FunctionalModel.GnssSessionParam[i].TranslationE;
                    if (FunctionalModel.GnssSessionParam[i].TranslationN.Trim() != "") translationN = FunctionalModel.GnssSessionParam[i].TranslationN;
                    if (FunctionalModel.GnssSessionParam[i].RotationH.Trim() != "") rotationH = FunctionalModel.GnssSessionParam[i].RotationH;
                    if (FunctionalModel.GnssSessionParam[i].ScaleEN.Trim() != "") scaleEN = FunctionalModel.GnssSessionParam[i].ScaleEN;
                    if (FunctionalModel.GnssSessionParam[i].TranslationH.Trim() != "") translationH = FunctionalModel.GnssSessionParam[i].TranslationH;
                    if (FunctionalModel.GnssSessionParam[i].RotationN.Trim() != "") rotationN = FunctionalModel.GnssSessionParam[i].RotationN;
                    if (FunctionalModel.GnssSessionParam[i].RotationE.Trim() != "") rotationE = FunctionalModel.GnssSessionParam[i].RotationE;
                    if (FunctionalModel.GnssSessionParam[i].ScaleH.Trim() != "") scaleH = FunctionalModel.GnssSessionParam[i].ScaleH;
                    // Row cells take padLeft characters, two of them 2*padLeft, mirroring the
                    // header widths; a value longer than its cell pushes all following cells to
                    // the right.
                    s += new string(' ', 4 * padLeft) + FunctionalModel.GnssSessionParam[i].Name.PadRight(padLeft) + translationE.PadRight(padLeft) + translationN.PadRight(padLeft) + rotationH.PadRight(2 * padLeft) +
                                   scaleEN.PadRight(padLeft) + translationH.PadRight(padLeft) + rotationN.PadRight(padLeft) + rotationE.PadRight(2 * padLeft) + scaleH.PadRight(padLeft) + "\r\n";
                }
            }
            else
            {
                s += "-" + "\r\n";
            }

            // Stochastisches Modell -5 Tabs
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_tabStochastic", MainForm.LangCulture) + "\r\n" +
                          new string(' ', padLeft) + new string('-', MainForm.LangResx.GetString("para_tabStochastic", MainForm.LangCulture).Length) + "\r\n\r\n";
            // Standardabweichungen Planimetrie
            if (AdjustmentConfiguration.AdjustType[0] != LtopSettings.LtopAdjustment.AdjustmentType.None)
            {
                // j becomes the widest formatted value of this block so the numbers right-align.
                // The point-coordinate value counts toward the width only for FixedPointsAsObs,
                // the only case in which its row is printed.
                j = StochasticModel.StdDevDirections.ToString(groupsF).Length;
                if (StochasticModel.StdDevAzimuths.ToString(groupsF).Length > j) j = StochasticModel.StdDevAzimuths.ToString(groupsF).Length;
                if (StochasticModel.StdDevCentering.ToString(stdDevF).Length > j) j = StochasticModel.StdDevCentering.ToString(stdDevF).Length;
                if (StochasticModel.StdDevGnssCoordinates[0].ToString(stdDevF).Length > j) j = StochasticModel.StdDevGnssCoordinates[0].ToString(stdDevF).Length;
                if (AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs && StochasticModel.StdDevPointsCoordinates[0].ToString(stdDevF).Length > j) j = StochasticModel.StdDevPointsCoordinates[0].ToString(stdDevF).Length;

                // Labels fill 4*padLeft, or 5*padLeft when altimetry is also adjusted, which
                // matches the 5*padLeft labels of the altimetry block below.
                int spLen = 4 * padLeft;
                if (AdjustmentConfiguration.AdjustType[1] != LtopSettings.LtopAdjustment.AdjustmentType.None) spLen = 5 * padLeft; // words are a bit longer

                s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_grpStdDevPla", MainForm.LangCulture) + " - " + MainForm.LangResx.GetString("para_tabFuncPla", MainForm.LangCulture) + ":" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevDir", MainForm.LangCulture).Replace(" [cc]", "").PadRight(spLen) + StochasticModel.StdDevDirections.ToString(groupsF).PadLeft(j) + " cc" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevAzi", MainForm.LangCulture).Replace(" [cc]", "").PadRight(spLen) + StochasticModel.StdDevAzimuths.ToString(groupsF).PadLeft(j) + " cc" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevCenter", MainForm.LangCulture).Replace(" [mm]", "").PadRight(spLen) + StochasticModel.StdDevCentering.ToString(stdDevF).PadLeft(j) + " mm" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevGnssPla", MainForm.LangCulture).Replace(" [mm]", "").PadRight(spLen) + StochasticModel.StdDevGnssCoordinates[0].ToString(stdDevF).PadLeft(j) + " mm" + "\r\n";
                if (AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs)
                {
                    s += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevCoordPla", MainForm.LangCulture).Replace(" [mm]", "").PadRight(spLen) + StochasticModel.StdDevPointsCoordinates[0].ToString(stdDevF).PadLeft(j) + " mm" + "\r\n";
                }
                // When an instrument type is set, it is appended in parentheses to the distance
                // label, e.g. 'label (EDM)' for the default instrument.
                string measDisInstr = MainForm.LangResx.GetString("para_lblStdDevDist", MainForm.LangCulture);
                if (StochasticModel.StdDevDistancesInstrument != null && StochasticModel.StdDevDistancesInstrument.Trim() != "")
                {
                    measDisInstr += " (" + StochasticModel.StdDevDistancesInstrument + ")";
                }
                // The three distance terms (constant in mm, mm/km and mm/km²) share one row, each
                // unit-stripped label followed by its value and unit inside a 2*padLeft cell.
                s += new string(' ', 2 * padLeft) + (measDisInstr + ":").PadRight(spLen) +
                             (MainForm.LangResx.GetString("para_colGroupsDist5", MainForm.LangCulture).Replace(" [mm]", "") + ": " + StochasticModel.StdDevDistances[0].ToString(stdDevF) + " mm").PadRight(2 * padLeft) +
                             (MainForm.LangResx.GetString("para_colGroupsDist6", MainForm.LangCulture).Replace(" [mm/km]", "") + ": " + StochasticModel.StdDevDistances[1].ToString(stdDevF) + " mm/km").PadRight(2 * padLeft) +
                             MainForm.LangResx.GetString("para_colGroupsDist7", MainForm.LangCulture).Replace(" [mm/km²]", "") + ": " + StochasticModel.StdDevDistances[2].ToString(stdDevF) + " mm/km²" + "\r\n\r\n";
            }

            // Standardabweichungen Höhe
            if (AdjustmentConfiguration.AdjustType[1] != LtopSettings.LtopAdjustment.AdjustmentType.None)
            {
                // Same right-alignment scheme as the planimetry block, over the altimetric values;
                // the coordinate value joins the width only for FixedPointsAsObs.
                j = StochasticModel.StdDevVerticalAngles.ToString(groupsF).Length;
                if (StochasticModel.StdDevDistancesAccessiblePts.ToString(stdDevF).Length > j) j = StochasticModel.StdDevDistancesAccessiblePts.ToString(stdDevF).Length;
                if (StochasticModel.StdDevDistancesInaccessiblePts.ToString(stdDevF).Length > j) j = StochasticModel.StdDevDistancesInaccessiblePts.ToString(stdDevF).Length;
                if (StochasticModel.StdDevHiHsDiffAccessiblePts.ToString(stdDevF).Length > j) j = StochasticModel.StdDevHiHsDiffAccessiblePts.ToString(stdDevF).Length;
                if (StochasticModel.StdDevHeightDiffLevelling.ToString(stdDevF).Length > j) j = StochasticModel.StdDevHeightDiffLevelling.ToString(stdDevF).Length;
                if (StochasticModel.StdDevGnssCoordinates[1].ToString(stdDevF).Length > j) j = StochasticModel.StdDevGnssCoordinates[1].ToString(stdDevF).Length;
                if (AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs && StochasticModel.StdDevPointsCoordinates[1].ToString(stdDevF).Length > j) j = StochasticModel.StdDevPointsCoordinates[1].ToString(stdDevF).Length;

                s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_grpStdDevAlt", MainForm.LangCulture) + " - " + MainForm.LangResx.GetString("para_tabFuncAlt", MainForm.LangCulture) + ":" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevVert", MainForm.LangCulture).Replace(" [cc]", "").PadRight(5 * padLeft) + StochasticModel.StdDevVerticalAngles.ToString(groupsF).PadLeft(j) + " cc" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevVertDistAcc", MainForm.LangCulture).Replace(" [mm]", "").PadRight(5 * padLeft) + StochasticModel.StdDevDistancesAccessiblePts.ToString(stdDevF).PadLeft(j) + " mm" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevVertDistInacc", MainForm.LangCulture).Replace(" [mm]", "").PadRight(5 * padLeft) + StochasticModel.StdDevDistancesInaccessiblePts.ToString(stdDevF).PadLeft(j) + " mm" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevHiHsAcc", MainForm.LangCulture).Replace(" [mm]", ":").PadRight(5 * padLeft) + StochasticModel.StdDevHiHsDiffAccessiblePts.ToString(stdDevF).PadLeft(j) + " mm" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevHiHsInacc", MainForm.LangCulture).Replace(" [mm]", ":").PadRight(5 * padLeft) + StochasticModel.StdDevHiHsDiffInaccessiblePts.ToString(stdDevF).PadLeft(j) + " mm" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevGroupLevelling", MainForm.LangCulture).Replace(" [mm]", "").PadRight(5 * padLeft) + StochasticModel.StdDevHeightDiffLevelling.ToString(stdDevF).PadLeft(j) + " mm" + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevGnssAlt", MainForm.LangCulture).Replace(" [mm]", "").PadRight(5 * padLeft) + StochasticModel.StdDevGnssCoordinates[1].ToString(stdDevF).PadLeft(j) + " mm" + "\r\n";
                if (AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs)
                {
                    s += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblStdDevCoordPla", MainForm.LangCulture).Replace(" [mm]", "").PadRight(5 * padLeft) + StochasticModel.StdDevPointsCoordinates[1].ToString(stdDevF).PadLeft(j) + " mm" + "\r\n";
                }
                // The reciprocal-mode text comes from a resource keyed by the enum value (Averaged
                // 0, Unilateral 1, Individual 2). Only the part starting two characters after the
                // first ':' is shown, so 'X: Y' prints 'Y'; without a colon IndexOf gives -1 and
                // the text loses only its first character.
                string reciprocalHandlingS = MainForm.LangResx.GetString("para_cboReciprocalHandling" + ((int)StochasticModel.ReciprocalHeightDifferencesHandling), MainForm.LangCulture);
                s += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblReciprocalHandling", MainForm.LangCulture).PadRight(5 * padLeft) + reciprocalHandlingS.Substring(reciprocalHandlingS.IndexOf(":") + 2) + "\r\n";
                // The multiplication factor belongs to Unilateral mode only and is printed with
                // three decimals.
                if (StochasticModel.ReciprocalHeightDifferencesHandling == LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Unilateral)
                {
                    s += MainForm.LangResx.GetString("para_lblReciprocalFactor", MainForm.LangCulture).PadRight(5 * padLeft) + StochasticModel.NonReciprocalMultFactor.ToString("0.000") + "\r\n";
                }

                // Refraction coefficient and its standard deviation use three decimals; the
                // coefficient label passes through HtmlDecode like the other 'html_' keys.
                s += new string(' ', 2 * padLeft) + HttpUtility.HtmlDecode(MainForm.LangResx.GetString("html_coeffRefraction", MainForm.LangCulture) + ":").PadRight(5 * padLeft) + StochasticModel.RefractionCoefficient.ToString("0.000") + "\r\n" +
                     new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblRefracStdDev", MainForm.LangCulture).PadRight(5 * padLeft) + StochasticModel.StdDevRefraction.ToString("0.000") + "\r\n";
            }

            // Richtungsgruppen
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_grpGroups", MainForm.LangCulture) + "\r\n" +
                          new string(' ', padLeft) + new string('-', MainForm.LangResx.GetString("para_grpGroups", MainForm.LangCulture).Length) + "\r\n\r\n";
            // Direction groups table; its number heading is HTML-decoded like the other 'html_'
            // labels.
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblGroupsDir", MainForm.LangCulture) + "\r\n" +
                 new string(' ', 2 * padLeft) + HttpUtility.HtmlDecode(MainForm.LangResx.GetString("html_number", MainForm.LangCulture)).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDir1", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDir2", MainForm.LangCulture) + "\r\n";
            for (int i = 0; i < StochasticModel.GroupsDirectionsArray.Length; ++i)
            {
                // Groups with a standard deviation of exactly 0 are left out of the report; a null
                // instrument name prints as empty.
                if (StochasticModel.GroupsDirectionsArray[i].StdDev != 0)
                {
                    string instr = "";
                    if (StochasticModel.GroupsDirectionsArray[i].InstrumentName != null) instr = StochasticModel.GroupsDirectionsArray[i].InstrumentName;
                    s += new string(' ', 2 * padLeft) + StochasticModel.GroupsDirectionsArray[i].GroupId.PadRight(2 * padLeft) + instr.PadRight(2 * padLeft) + StochasticModel.GroupsDirectionsArray[i].StdDev.ToString(groupsF) + "\r\n";
                }
            }

            // Azimutgruppen
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblGroupsAzi", MainForm.LangCulture) + "\r\n" +
                 new string(' ', 2 * padLeft) + HttpUtility.HtmlDecode(MainForm.LangResx.GetString("html_number", MainForm.LangCulture)).PadRight(2 * padLeft)
                + HttpUtility.HtmlDecode(MainForm.LangResx.GetString("html_orientNum", MainForm.LangCulture)).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsAzi2", MainForm.LangCulture).PadRight(2 * padLeft) + "\r\n";
            // Azimuth groups follow the same rule; the unknown-parameter code is printed through
            // ToString, so it must not be null.
            for (int i = 0; i < StochasticModel.GroupsAzimuthsArray.Length; ++i)
            {
                if (StochasticModel.GroupsAzimuthsArray[i].StdDev != 0)
                {
                    s += new string(' ', 2 * padLeft) + StochasticModel.GroupsAzimuthsArray[i].GroupId.PadRight(2 * padLeft)
                         + StochasticModel.GroupsAzimuthsArray[i].Unknown.ToString().PadRight(2 * padLeft)
                         + StochasticModel.GroupsAzimuthsArray[i].StdDev.ToString(groupsF).PadRight(2 * padLeft) + "\r\n";
                }
            }

            // Distanzgruppen
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblGroupsDist", MainForm.LangCulture) + "\r\n" +
                 new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_colGroupsDist1", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDist2", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDist3", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDist4", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDist5", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDist6", MainForm.LangCulture).PadRight(2 * padLeft)
                + MainForm.LangResx.GetString("para_colGroupsDist7", MainForm.LangCulture).PadRight(2 * padLeft) + "\r\n";
            // widthA, widthB and widthC are the widest formatted A, B and C values over all groups. They
            // right-align each column, including groups that are not printed.
            int widthA = 0, widthB = 0, widthC = 0;
            for (int i = 0; i < StochasticModel.GroupsDistancesArray.Length; ++i)
            {
                if (StochasticModel.GroupsDistancesArray[i].A.ToString(stdDevF).Length > widthA) widthA = StochasticModel.GroupsDistancesArray[i].A.ToString(stdDevF).Length;
                if (StochasticModel.GroupsDistancesArray[i].B.ToString(stdDevF).Length > widthB) widthB = StochasticModel.GroupsDistancesArray[i].B.ToString(stdDevF).Length;
                if (StochasticModel.GroupsDistancesArray[i].C.ToString(stdDevF).Length > widthC) widthC = StochasticModel.GroupsDistancesArray[i].C.ToString(stdDevF).Length;
            }
            // A distance group is printed when any of A, B or C is non-zero, so a group that only
            // names constants is left out here. Blank addition-constant or scale-correction ids
            // print as '-'.
            for (int i = 0; i < StochasticModel.GroupsDistancesArray.Length; ++i)
            {
                if (StochasticModel.GroupsDistancesArray[i].A != 0 || StochasticModel.GroupsDistancesArray[i].B != 0 || StochasticModel.GroupsDistancesArray[i].C != 0)
                {
                    string instr = "";
                    if (StochasticModel.GroupsDistancesArray[i].InstrumentName != null) instr = StochasticModel.GroupsDistancesArray[i].InstrumentName;
                    s += new string(' ', 2 * padLeft) + StochasticModel.GroupsDistancesArray[i].GroupId.PadRight(2 * padLeft) + instr.PadRight(2 * padLeft);
                    if (StochasticModel.GroupsDistancesArray[i].AddConst.Trim() != "") s += StochasticModel.GroupsDistancesArray[i].AddConst.ToString().PadRight(2 * padLeft); else s += "-".PadRight(2 * padLeft);
                    if (StochasticModel.GroupsDistancesArray[i].ScaleCorr.Trim() != "") s += StochasticModel.GroupsDistancesArray[i].ScaleCorr.ToString().PadRight(2 * padLeft); else s += "-".PadRight(2 * padLeft);
                    // Each coefficient is first right-aligned to the column width found above and
                    // then padded to 2*padLeft; with widthA 5, A = 2 prints ' 2.00' followed by
                    // the fill.
                    s += StochasticModel.GroupsDistancesArray[i].A.ToString(stdDevF).PadLeft(widthA).PadRight(2 * padLeft)
                         + StochasticModel.GroupsDistancesArray[i].B.ToString(stdDevF).PadLeft(widthB).PadRight(2 * padLeft)
                         + StochasticModel.GroupsDistancesArray[i].C.ToString(stdDevF).PadLeft(widthC).PadRight(2 * padLeft) + "\r\n";
                }
            }

            // Zuverlässigkeit - 5 Tabs
            s += "\r\n" + new string(' ', padLeft) + MainForm.LangResx.GetString("para_tabReliability", MainForm.LangCulture) + "\r\n" +
                          new string(' ', padLeft) + new string('-', MainForm.LangResx.GetString("para_tabReliability", MainForm.LangCulture).Length) + "\r\n\r\n";
            // Vertrauensbereich
            s += new string(' ', padLeft) + MainForm.LangResx.GetString("para_lblRelConfidence", MainForm.LangCulture).PadRight(5 * padLeft);
            // Confidence level 39 selects the first option text; any other value, including the 95
            // FromDat can set, selects the second.
            if (QualityReliability.ConfidenceLevel == 39) s += MainForm.LangResx.GetString("para_cboRelConfidence0", MainForm.LangCulture) + "\r\n";
            else s += MainForm.LangResx.GetString("para_cboRelConfidence1", MainForm.LangCulture) + "\r\n";
            // Einhaltung AV93-To
            s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_chkRelAv93", MainForm.LangCulture) + ":").PadRight(5 * padLeft) + ((QualityReliability.CheckAv93Reliability) ? MainForm.LangResx.GetString("html_yes", MainForm.LangCulture) : MainForm.LangResx.GetString("html_no", MainForm.LangCulture)) + "\r\n";
            // Toleranzstufe
            if (QualityReliability.CheckAv93Reliability)
            {
                // Tolerance level is 1-based while the option resources are 0-based, so level 3
                // reads 'para_cboRelTol2'.
                s += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblRelTol", MainForm.LangCulture).PadRight(4 * padLeft) + MainForm.LangResx.GetString("para_cboRelTol" + (QualityReliability.ToleranceLevel - 1), MainForm.LangCulture) + "\r\n";
                // Punktkategorie
                s += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblRelCat", MainForm.LangCulture).PadRight(4 * padLeft) + ((QualityReliability.PointCategory > 3) ? MainForm.LangResx.GetString("para_cboRelCat" + (QualityReliability.PointCategory - 3), MainForm.LangCulture) : MainForm.LangResx.GetString("para_cboRelCat" + (QualityReliability.PointCategory - 1), MainForm.LangCulture)) + "\r\n";
            }
            // Externe Zuverlässigkeit
            s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpRelExt", MainForm.LangCulture) + ":").PadRight(5 * padLeft) + MainForm.LangResx.GetString("para_cboRelCalcMethod" + ((int)QualityReliability.ExternalReliabilityCalculation), MainForm.LangCulture) + "\r\n";
            // Interne Zuverlässigkeit
            int limitWidth = QualityReliability.LimitChiSquared.ToString().Length;
            // limitWidth is the widest default ToString among the chi-squared limit and both
            // second-kind limits, so all percentages right-align; with 5 and 12.5 the width is 4
            // and '5' becomes '   5'.
            if (QualityReliability.LimitErrorSecondKind[0].ToString().Length > limitWidth) limitWidth = QualityReliability.LimitErrorSecondKind[0].ToString().Length;
            if (QualityReliability.LimitErrorSecondKind[1].ToString().Length > limitWidth) limitWidth = QualityReliability.LimitErrorSecondKind[1].ToString().Length;
            // The internal reliability block has a planimetry and an altimetry column whose
            // headings drop a trailing ':'. Wi limits use one decimal; the chi-squared limit is a
            // single value and appears in both columns, while the second-kind row prints elements
            // [0] and [1].
            s += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_grpRelInt", MainForm.LangCulture) + ":").PadRight(5 * padLeft) + MainForm.LangResx.GetString("para_lblRelPla", MainForm.LangCulture).TrimEnd(new char[] { ':' }).PadRight(2 * padLeft) + MainForm.LangResx.GetString("para_lblRelAlt", MainForm.LangCulture).TrimEnd(new char[] { ':' }).PadRight(2 * padLeft) + "\r\n" +
                 new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblRelWi", MainForm.LangCulture).PadRight(4 * padLeft) + QualityReliability.LimitWi[0].ToString("0.0").PadRight(2 * padLeft) + QualityReliability.LimitWi[1].ToString("0.0") + "\r\n" +
                 new string(' ', 2 * padLeft) + (MainForm.LangResx.GetString("log_relLimitChi2", MainForm.LangCulture) + ":").PadRight(4 * padLeft) + (QualityReliability.LimitChiSquared.ToString().PadLeft(limitWidth) + " %").PadRight(2 * padLeft) + QualityReliability.LimitChiSquared.ToString().PadLeft(limitWidth) + " %" + "\r\n" +
                 new string(' ', 2 * padLeft) + (MainForm.LangResx.GetString("log_relLimitErr2nd", MainForm.LangCulture) + ":").PadRight(4 * padLeft) + (QualityReliability.LimitErrorSecondKind[0].ToString().PadLeft(limitWidth) + " %").PadRight(2 * padLeft) + QualityReliability.LimitErrorSecondKind[1].ToString().PadLeft(limitWidth) + " %" + "\r\n\r\n";

            // Parameterreporttext
            return s;
        }


        /// <summary>
        /// Formats value into a field of exactly length characters for the DAT file. When the
        /// number fits, the decimal separator is dropped and the last decimals characters hold the
        /// fraction, with trailing zeros replaced by spaces, so the reader finds an implied decimal
        /// point after length - decimals characters; FloatStringToValue reverses this. When the
        /// integer part is too long, an explicit separator with fewer decimals is written instead.
        /// </summary>
        private static string ValueToFloatString(double value, int length, int decimals)
        {
            // With a culture whose separator is '.', value 2.5 and decimals 4 give '2.5000'.
            string f = value.ToString("0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + new string('0', decimals));
            // decimalPosition counts the characters before the separator, a minus sign included: 1
            // for '2.5000', 8 for '12345678.5000'.
            int decimalPosition = f.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            // The integer part does not fit left of the implied decimal position. Example with
            // length 11 and decimals 4: '12345678.5000' has 8 integer characters, more than 7, so
            // this branch runs.
            if (decimalPosition > length - decimals)
            {
                // If the decimals are all zeros, or no room is left after the separator, the
                // rounded integer plus a trailing separator is used: 100 in a 6-wide field with 4
                // decimals becomes '100.' and then '100.  '. Otherwise as many decimals as fit are
                // kept: 12345678.5 in 11 characters becomes '12345678.50'.
                if (f.EndsWith(new string('0', decimals)) || length - decimalPosition - 1 <= 0) f = value.ToString("0") + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                else f = value.ToString("0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + new string('0', length - decimalPosition - 1));
                // The explicit-separator form is left-aligned; the reader parses it as written
                // because it contains the separator.
                f = f.PadRight(length);
            }
            else
            {
                // Fitting case: trailing zeros of the fraction are replaced by the same number of
                // spaces, then the separator is removed. For 2.5 with 4 decimals: '2.5000' becomes
                // '2.5', then '2.5   ', then '25   '.
                int origLen = f.Length;
                // TrimEnd stops at the separator, so zeros of the integer part stay: '20.0000'
                // becomes '20.', not '2'.
                f = f.TrimEnd(new char[] { '0' });
                if (f.Length < origLen) f += new string(' ', origLen - f.Length);
                f = f.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
                // Right alignment puts the implied decimal point after length - decimals
                // characters, which is the floatDecimalPosition the reader passes: 7 for 11-wide
                // fields with 4 decimals, 2 for 6-wide ones, 4 for 5-wide fields with one decimal.
                // '25   ' becomes '      25   '.
                f = f.PadLeft(length);
            }
            // Final guard: anything longer than the field is cut, so the field width stays fixed
            // even for values too large for either form.
            if (f.Length > length) f = f.Substring(0, length);
            return f;
        }

        /// <summary>
        /// Schreibt die Parameter der LtopSettings ins LTOP-DAT-Format.
        /// </summary>
        /// <returns><c>true</c>, falls die Parameter ordnungsgemäss umgerechnet wurden</returns>
        public bool ToDat(string datFile, string mesFile, string kooFile, string resFile, bool absolutePaths)
        {
            // Writes the DAT lines in the order IF, OF, titles, 01 to 18 parameter lines, 20 fund
            // point, 30 and 35 point lists, 50/60/55/65 pairs and 97ENDE. Numbers mostly go
            // through ValueToFloatString so they land at the fixed 0-based columns FromDat reads;
            // the column notes below refer to those positions. The result is false if anything
            // throws.
            FileStream fs = null;
            StreamWriter sw = null;
            bool error = false;

            string directory = Path.GetDirectoryName(datFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(datFile);

            try
            {
                // FileMode.Create creates the DAT file or truncates an existing one, and
                // FileShare.None keeps others from opening it while writing. Encoding.Default is
                // the system default code page, the same encoding FromDat reads with.
                fs = new FileStream(datFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                sw = new StreamWriter(fs, Encoding.Default);
                // Dat-Datei zu schreiben beginnt...

                if (mesFile == null) mesFile = _measuresFile;
                // A null mesFile or kooFile falls back to the measurements path held in
                // _measuresFile and to the datum's coordinates path.
                if (kooFile == null) kooFile = _datum.CoordinatesFilePath;

                // With absolutePaths the IF line names the coordinates file, then the measurements
                // file, as given; the OF line names the PRN, RES and IPL outputs, the first and
                // last built by swapping the RES file's extension.
                if (absolutePaths)
                {
                    // Eingangs-Koo- und Mes-Datei
                    sw.WriteLine("IF " + kooFile + " " + mesFile);
                    // Ausgangs Prn-, Res- und Ipl-Datei
                    sw.WriteLine("OF " + Path.Combine(Path.GetDirectoryName(resFile), Path.GetFileNameWithoutExtension(resFile) + ".prn") + " " + resFile + " " + Path.Combine(Path.GetDirectoryName(resFile), Path.GetFileNameWithoutExtension(resFile) + ".ipl"));
                }
                else
                {
                    // Relative mode expresses every path relative to the DAT file's directory. The
                    // trailing separator makes Uri treat each directory as a folder, so
                    // MakeRelativeUri from C:\a\b\ to C:\a\c\ yields '../c/', which becomes
                    // '..\c\' before the file name is appended.
                    Uri uM1 = new Uri(Path.GetDirectoryName(mesFile) + Path.DirectorySeparatorChar);
                    Uri uD = new Uri(Path.GetDirectoryName(datFile) + Path.DirectorySeparatorChar);
                    string measurementsPath = uD.MakeRelativeUri(uM1).ToString().Replace("/", Path.DirectorySeparatorChar.ToString());
                    string measuresFileName = Path.Combine(measurementsPath, Path.GetFileName(mesFile));
                    // The relative form is kept only when it is not longer than the original path;
                    // a file on another drive, for example, yields an absolute 'file:' URI that is
                    // longer than the plain path, so the plain path is used.
                    if (measuresFileName.Length > mesFile.Length) measuresFileName = mesFile;
                    Uri uK = new Uri(Path.GetDirectoryName(kooFile) + Path.DirectorySeparatorChar);
                    string coordinatesPath = uD.MakeRelativeUri(uK).ToString().Replace("/", Path.DirectorySeparatorChar.ToString());
                    string coordinatesFileName = Path.Combine(coordinatesPath, Path.GetFileName(kooFile));
                    if (coordinatesFileName.Length > kooFile.Length) coordinatesFileName = kooFile;
                    Uri uR = new Uri(Path.GetDirectoryName(resFile) + Path.DirectorySeparatorChar);
                    string resPath = uD.MakeRelativeUri(uR).ToString().Replace("/", Path.DirectorySeparatorChar.ToString());
                    string resDatName = Path.Combine(resPath, Path.GetFileName(resFile));
                    // The same rule applies to the result file. The OF line below derives the PRN
                    // and IPL names by replacing the last three characters of the RES name, which
                    // assumes a three-letter extension.
                    if (resDatName.Length > resFile.Length) resDatName = resFile;
                    // Eingangs-Koo- und Mes-Datei
                    sw.WriteLine("IF " + coordinatesFileName + " " + measuresFileName);
                    // Ausgangs Prn-, Res- und Ipl-Datei
                    sw.WriteLine("OF " + resDatName.Substring(0, resDatName.Length - 3) + "prn " + resDatName + " " + resDatName.Substring(0, resDatName.Length - 3) + "ipl");
                }

                // Titel
                sw.WriteLine("00" + _output.TitleLines[0].PadRight(84));
                // Each title line follows code '00' and is padded to 84 characters; FromDat takes
                // everything after the code and trims it.
                sw.WriteLine("00" + _output.TitleLines[1].PadRight(84));

                // Parameter 2D und Soll-Koordinaten
                int nrDim = 0;
                // nrDim records which dimensions use fixed points as observations: 1 planimetry, 2
                // altimetry, 3 both, 0 none; FromDat turns this digit back into adjustment types.
                if (_adjustmentConfiguration.AdjustType[0] == LtopAdjustment.AdjustmentType.FixedPointsAsObs && _adjustmentConfiguration.AdjustType[1] == LtopAdjustment.AdjustmentType.FixedPointsAsObs) nrDim = 3;
                else if (_adjustmentConfiguration.AdjustType[0] == LtopAdjustment.AdjustmentType.FixedPointsAsObs) nrDim = 1;
                else if (_adjustmentConfiguration.AdjustType[1] == LtopAdjustment.AdjustmentType.FixedPointsAsObs) nrDim = 2;
                // 01KOORD layout (0-based): dimension digit at 16, point-coordinate standard
                // deviations E/N and H in 11-wide fields at 22 and 34, GNSS standard deviations in
                // 6-wide fields at 57 and 63.
                sw.WriteLine("01KOORD".PadRight(16) + nrDim + new string(' ', 5) + ValueToFloatString(_stochModel.StdDevPointsCoordinates[0], 11, 4) + " " + ValueToFloatString(_stochModel.StdDevPointsCoordinates[1], 11, 4) + new string(' ', 12) + ValueToFloatString(_stochModel.StdDevGnssCoordinates[0], 6, 4) + ValueToFloatString(_stochModel.StdDevGnssCoordinates[1], 6, 4));

                // Parameter Koordinatensystem
                int nrKoord = 2;
                // nrKoord: with azimuth reduction 3 for NationalSurvey and 5 otherwise; without it
                // 1 when the confidence level is 95, else 4 for cadastral or national surveys,
                // else 2. FromDat maps this digit back to confidence 95 for 1 and azimuth
                // reduction for 3 or 5, so e.g. a cadastral setup with confidence 95 is written as
                // 1.
                if (_funcModel.AzimuthReduction)
                {
                    if (_surveyType == SurveyType.NationalSurvey) nrKoord = 3;
                    else nrKoord = 5;
                }
                else if (_qualityReliability.ConfidenceLevel == 95)
                {
                    nrKoord = 1;
                }
                else if (_surveyType == SurveyType.CadastralSurvey || _surveyType == SurveyType.NationalSurvey)
                {
                    nrKoord = 4;
                }
                else
                {
                    nrKoord = 2;
                }
                // nrRunden follows nrKoord: 3 for codes 3 and 4, 4 for 1, 2 and 5; the initial 4
                // also covers any other code.
                int nrRunden = 4;
                switch (nrKoord)
                {
                    case 1:
                    case 2:
                    case 5:
                        nrRunden = 4;
                        break;
                    case 3:
                    case 4:
                        nrRunden = 3;
                        break;
                }
                // 01RUNDUNG: that digit at column 16, the centering standard deviation in an
                // 11-wide field at 22.
                sw.WriteLine("01RUNDUNG".PadRight(16) + nrRunden + new string(' ', 5) + ValueToFloatString(_stochModel.StdDevCentering, 11, 4));

                // Parameter Zusatzkriterien AV93
                int toleranceLevel = 0, pointCategory = 0;
                // Tolerance level and point category are written as 0 when the AV93 check is off,
                // so after a round trip the check stays off; FromDat switches it on only for
                // tolerance 1 to 5 and category 1 to 7.
                if (_qualityReliability.CheckAv93Reliability) { toleranceLevel = _qualityReliability.ToleranceLevel; pointCategory = _qualityReliability.PointCategory; }
                // 01KAT: tolerance digit at 16, category digit at 28; both must be single digits
                // to keep the layout.
                sw.WriteLine("01KAT".PadRight(16) + toleranceLevel + new string(' ', 11) + pointCategory);

                // Iterationen
                sw.WriteLine("02LAGEITER".PadRight(15) + _adjustmentConfiguration.Iterations[0].ToString().PadLeft(2));
                // Iteration counts (02 planimetry above, 03 altimetry here) are right-aligned in
                // columns 15 and 16, where FromDat reads two characters; a count above 99 would
                // extend past that field.
                sw.WriteLine("03HOEHEITE".PadRight(15) + _adjustmentConfiguration.Iterations[1].ToString().PadLeft(2));
                // Abbruch
                sw.WriteLine("04LAGE ABB".PadRight(10) + ValueToFloatString(_adjustmentConfiguration.BreakOffLimit[0], 11, 4));
                // Break-off limits (04 planimetry above, 05 altimetry here) go into an 11-wide
                // field at column 10.
                sw.WriteLine("05HOEHEABB".PadRight(10) + ValueToFloatString(_adjustmentConfiguration.BreakOffLimit[1], 11, 4));

                // Parameter Distanzen
                int i;
                // A distance group is written when it names an addition constant or scale
                // correction or has a positive A, B or C.
                for (i = 0; i < _stochModel.GroupsDistancesArray.Length; ++i)
                {
                    if (_stochModel.GroupsDistancesArray[i].AddConst.Trim() != "" || _stochModel.GroupsDistancesArray[i].ScaleCorr.Trim() != "" || _stochModel.GroupsDistancesArray[i].A > 0 || _stochModel.GroupsDistancesArray[i].B > 0 || _stochModel.GroupsDistancesArray[i].C > 0)
                    {
                        // 06DIST.GR. layout: group id at 16, addition-constant id at 27 and scale
                        // id at 28 (one character each), A in 11 characters at 34, instrument cut
                        // or padded to exactly 8 at 49, B and C in 6-wide fields at 57 and 63. A
                        // null instrument name throws, which makes ToDat return false.
                        sw.WriteLine("06DIST.GR.".PadRight(16) + _stochModel.GroupsDistancesArray[i].GroupId.PadRight(1) + new string(' ', 10) + _stochModel.GroupsDistancesArray[i].AddConst.Trim().PadRight(1) + _stochModel.GroupsDistancesArray[i].ScaleCorr.Trim().PadRight(1) + new string(' ', 5) + ValueToFloatString(_stochModel.GroupsDistancesArray[i].A, 11, 4) + new string(' ', 4) + _stochModel.GroupsDistancesArray[i].InstrumentName.PadRight(8).Substring(0, 8) + ValueToFloatString(_stochModel.GroupsDistancesArray[i].B, 6, 4) + ValueToFloatString(_stochModel.GroupsDistancesArray[i].C, 6, 4));
                    }
                }
                for (i = 0; i < _stochModel.FixedAdditionConstantsArray.Length; ++i)
                {
                    // Only addition constants with a non-blank id, a FixedValue type and a
                    // non-zero value are written; Unknown constants get no line of their own.
                    if (_stochModel.FixedAdditionConstantsArray[i].GroupId.Trim() != "" && _stochModel.FixedAdditionConstantsArray[i].ValueType == LtopStochastic.CorrOrConstValueType.FixedValue && _stochModel.FixedAdditionConstantsArray[i].Value != 0)
                    {
                        // 06ADDITION layout: '100' at columns 14 to 16 marks a constant or scale
                        // line for FromDat, the id sits at 27 and the value in a 6-wide field at
                        // 57.
                        sw.WriteLine("06ADDITION".PadRight(14) + "100" + new string(' ', 10) + _stochModel.FixedAdditionConstantsArray[i].GroupId.Trim().PadRight(1) + " " + new string(' ', 5) + new string(' ', 11) + new string(' ', 12) + ValueToFloatString(_stochModel.FixedAdditionConstantsArray[i].Value, 6, 4));
                    }
                }
                for (i = 0; i < _stochModel.FixedScaleCorrectionsArray.Length; ++i)
                {
                    // Scale corrections pass the same filter as the addition constants above.
                    if (_stochModel.FixedScaleCorrectionsArray[i].GroupId.Trim() != "" && _stochModel.FixedScaleCorrectionsArray[i].ValueType == LtopStochastic.CorrOrConstValueType.FixedValue && _stochModel.FixedScaleCorrectionsArray[i].Value != 0)
                    {
                        // 06MASSSTAB layout: '100' at 14, the id at 28 (the scale-id column), the
                        // value in an 11-wide field at 34.
                        sw.WriteLine("06MASSSTAB".PadRight(14) + "100 " + new string(' ', 10) + _stochModel.FixedScaleCorrectionsArray[i].GroupId.Trim().PadRight(1) + new string(' ', 5) + ValueToFloatString(_stochModel.FixedScaleCorrectionsArray[i].Value, 11, 4));
                    }
                }
                // Session strings are written verbatim rather than through ValueToFloatString;
                // each is padded to its field width, so a longer string shifts every later field.
                if (_funcModel.GnssSessionParam != null)
                {
                    for (i = 0; i < _funcModel.GnssSessionParam.Length; ++i)
                    {
                        // 06GPS layout: name at 13 (7 wide), translation E right-aligned in 22 to
                        // 28, translation N in 34 to 40, rotation H at 57 to 58, scale EN at 63 to
                        // 64, translation H at 69, rotation N at 70 to 73, rotation E at 75 to 78,
                        // scale H at 79, the spans FromDat reads.
                        sw.WriteLine("06GPS".PadRight(13) + _funcModel.GnssSessionParam[i].Name.PadRight(7) + "  " + _funcModel.GnssSessionParam[i].TranslationE.PadLeft(7) + new string(' ', 4) + " " + _funcModel.GnssSessionParam[i].TranslationN.PadLeft(7) + new string(' ', 4) + new string(' ', 12) + _funcModel.GnssSessionParam[i].RotationH.PadLeft(2) + new string(' ', 4) + _funcModel.GnssSessionParam[i].ScaleEN.PadLeft(2) + new string(' ', 4) + _funcModel.GnssSessionParam[i].TranslationH.PadLeft(1) + _funcModel.GnssSessionParam[i].RotationN.PadLeft(4) + " " + _funcModel.GnssSessionParam[i].RotationE.PadLeft(4) + _funcModel.GnssSessionParam[i].ScaleH.PadLeft(1));
                    }
                }
                // Parameter Azimutgruppen
                for (i = 0; i < _stochModel.GroupsAzimuthsArray.Length; ++i)
                {
                    // Only azimuth groups with a positive standard deviation are written.
                    if (_stochModel.GroupsAzimuthsArray[i].StdDev > 0)
                    {
                        // 06AZI layout: group id at 16, unknown-parameter code at 28, standard
                        // deviation in 11 characters at 34; an id or code longer than one
                        // character shifts the value.
                        sw.WriteLine("06AZI".PadRight(16) + _stochModel.GroupsAzimuthsArray[i].GroupId.Trim().PadRight(1) + new string(' ', 11) + _stochModel.GroupsAzimuthsArray[i].Unknown + new string(' ', 5) + ValueToFloatString(_stochModel.GroupsAzimuthsArray[i].StdDev, 11, 4));
                    }
                }
                // Parameter Richtungsgruppen
                for (i = 0; i < _stochModel.GroupsDirectionsArray.Length; ++i)
                {
                    if (_stochModel.GroupsDirectionsArray[i].StdDev > 0)
                    {
                        // 06RI layout: group id at 16, standard deviation in 11 characters at 22;
                        // groups with a standard deviation of 0 or less are skipped above.
                        sw.WriteLine("06RI".PadRight(16) + _stochModel.GroupsDirectionsArray[i].GroupId.Trim().PadRight(1) + new string(' ', 5) + ValueToFloatString(_stochModel.GroupsDirectionsArray[i].StdDev, 11, 4));
                    }
                }
                // Parameter Richtungen und Azimute
                sw.WriteLine("07MF RI+AZ".PadRight(10) + ValueToFloatString(_stochModel.StdDevDirections, 11, 4) + " " + ValueToFloatString(_stochModel.StdDevAzimuths, 11, 4));
                // Parameter Distanzen
                int distReduction = (_funcModel.DistanceReductionMode == LtopFunctional.DistRedMode.VerticalAngles) ? 0 : 1;
                // The 07 line above puts direction and azimuth standard deviations at columns 10
                // and 22. 08DIST.RED holds the constant term at 10, the reduction digit at 28 (0
                // vertical angles, 1 heights only), the mm/km term at 34, the instrument at 49 and
                // the mm/km² term at 57. The instrument is padded but not cut, so a name over 8
                // characters moves the last value right.
                sw.WriteLine("08DIST.RED".PadRight(10) + ValueToFloatString(_stochModel.StdDevDistances[0], 11, 4) + new string(' ', 7) + distReduction + new string(' ', 5) + ValueToFloatString(_stochModel.StdDevDistances[1], 11, 4) + new string(' ', 4) + _stochModel.StdDevDistancesInstrument.PadRight(8) + ValueToFloatString(_stochModel.StdDevDistances[2], 6, 4));
                // Parameter H-Distanzen
                sw.WriteLine("09MF H.DIS".PadRight(10) + ValueToFloatString(_stochModel.StdDevDistancesAccessiblePts, 11, 4) + " " + ValueToFloatString(_stochModel.StdDevDistancesInaccessiblePts, 11, 4));
                // Parameter hw
                sw.WriteLine("10MF HW".PadRight(10) + ValueToFloatString(_stochModel.StdDevVerticalAngles, 11, 4));
                // Parameter IH-SH
                sw.WriteLine("11MF IH-SH".PadRight(10) + ValueToFloatString(_stochModel.StdDevHiHsDiffAccessiblePts, 11, 4) + " " + ValueToFloatString(_stochModel.StdDevHiHsDiffInaccessiblePts, 11, 4));
                // Parameter Refraktion
                sw.WriteLine("12REFRAKT.".PadRight(10) + ValueToFloatString(_stochModel.RefractionCoefficient, 11, 4) + " " + ValueToFloatString(_stochModel.StdDevRefraction, 11, 4));
                // Parameter hw-Differenzen
                int reciprocalDifferencesMode = 0;
                // The 09 (horizontal distances), 10 (vertical angles), 11 (IH-SH) and 12
                // (refraction) lines above all place their values at columns 10 and 22. Reciprocal
                // handling is coded 0 Averaged, 1 Unilateral, 2 Individual.
                if (_stochModel.ReciprocalHeightDifferencesHandling == LtopStochastic.ReciprocalHeightDiffMode.Unilateral) reciprocalDifferencesMode = 1;
                    else if (_stochModel.ReciprocalHeightDifferencesHandling == LtopStochastic.ReciprocalHeightDiffMode.Individual) reciprocalDifferencesMode = 2;
                // 13 layout: non-reciprocal factor at 10, levelling standard deviation at 22, mode
                // digit at 40.
                sw.WriteLine("13".PadRight(10) + ValueToFloatString(_stochModel.NonReciprocalMultFactor, 11, 4) + " " + ValueToFloatString(_stochModel.StdDevHeightDiffLevelling, 11, 4) + " " + new string(' ', 6) + reciprocalDifferencesMode);

                // Zwingend feste Standardparameter
                sw.WriteLine("14KOO.VERZ".PadRight(16) + "2" + new string(' ', 11) + "2" + new string(' ', 11) + "1" + new string(' ', 8) + new string(' ', 8) + " 1" + new string(' ', 5) + "1");

                // Zwingend feste Standardparameter und Berechnungsparameter
                int nrRechn = 0;
                // The 14KOO.VERZ line above holds fixed values only and FromDat does not read it.
                // nrRechn adds 1 for an adjusted planimetry and 2 for an adjusted altimetry,
                // giving 0 to 3.
                if (_adjustmentConfiguration.AdjustType[0] != LtopAdjustment.AdjustmentType.None) nrRechn++;
                if (_adjustmentConfiguration.AdjustType[1] != LtopAdjustment.AdjustmentType.None) nrRechn += 2;
                // 14PLOT carries nrRechn at column 16 followed by fixed values; FromDat has no 14
                // branch and rebuilds the adjustment types from the point lists instead.
                sw.WriteLine("14PLOT".PadRight(16) + nrRechn + new string(' ', 5) + new string(' ', 7) + new string(' ', 5) + ValueToFloatString(0, 11, 4) + new string(' ', 13) + "1" + new string(' ', 4) + ValueToFloatString(1.0, 6, 4) + " " + ValueToFloatString(1.0, 5, 1) + ValueToFloatString(1.0, 5, 1));

                // Parameter Ausgabedateien
                int nrAusgabe = 0;
                // nrAusgabe: 1 variance-covariance matrices only, 2 normal equations only, 3 both,
                // 0 neither; FromDat's 15 branch decodes the same mapping.
                if (_output.WriteVarianceCovarMatrices) nrAusgabe = (_output.WriteNormalEquMatrices) ? 3 : 1;
                else nrAusgabe = (_output.WriteNormalEquMatrices) ? 2 : 0;
                // 15MATRIZEN: output digit at 16, coefficient-matrix flag (1 or 0) at 28.
                sw.WriteLine("15MATRIZEN".PadRight(16) + nrAusgabe + new string(' ', 11) + ((_output.WriteCoefficientsMatrix) ? "1" : "0"));
                // Parameter Ausgleichungsart
                int nrAusgl = 0;
                // Preanalysis is counted per dimension (1 planimetry, 2 altimetry), but only for
                // dimensions whose type is neither None nor ProvHzOrient; preanalysis on,
                // planimetry Free and altimetry None gives 1. FromDat reads any value above 0 back
                // as the single preanalysis flag.
                if (_adjustmentConfiguration.Preanalysis && _adjustmentConfiguration.AdjustType[0] != LtopAdjustment.AdjustmentType.None && _adjustmentConfiguration.AdjustType[0] != LtopAdjustment.AdjustmentType.ProvHzOrient) nrAusgl += 1;
                if (_adjustmentConfiguration.Preanalysis && _adjustmentConfiguration.AdjustType[1] != LtopAdjustment.AdjustmentType.None && _adjustmentConfiguration.AdjustType[1] != LtopAdjustment.AdjustmentType.ProvHzOrient) nrAusgl += 2;
                sw.WriteLine("16PRAEANA.".PadRight(16) + nrAusgl);
                // N-Lotabweichung / Geoidhoehen
                int nrN = 0;
                // nrN counts the vertical-deflection and geoid flag per adjusted dimension in the
                // same 1/2/3 scheme; it goes into 17PROGVERS below.
                if (_funcModel.ConsiderVerDevGeoidQuotes && _adjustmentConfiguration.AdjustType[0] != LtopAdjustment.AdjustmentType.None) nrN++;
                if (_funcModel.ConsiderVerDevGeoidQuotes && _adjustmentConfiguration.AdjustType[1] != LtopAdjustment.AdjustmentType.None) nrN += 2;
                // Sprache
                int nrSprache = 0;
                // Language code: fr 1, it 2, en 3 and 0 for any other id; FromDat maps 0 back to
                // 'de'.
                switch (_output.LanguageId)
                {
                    case "fr":
                        nrSprache = 1;
                        break;
                    case "it":
                        nrSprache = 2;
                        break;
                    case "en":
                        nrSprache = 3;
                        break;
                    default:
                        nrSprache = 0;
                        break;
                }
                // 17PROGVERS layout: nrKoord at 16, nrN at 28, language at 40, lines per page at
                // 57. A stored 0 is written as 62; other values get at least two digits, and
                // values of 100 or more are wider than the two characters FromDat reads.
                sw.WriteLine("17PROGVERS".PadRight(16) + nrKoord + new string(' ', 11) + nrN + new string(' ', 11) + nrSprache + new string(' ', 16) + ((_output.PrnLinesPerPage == 0) ? "62" : _output.PrnLinesPerPage.ToString("00")));
                // Ellipsoid
                if (_datum.ReferenceSystemCode == null)
                {
                    // User-defined ellipsoid (null code): flag 1 at 16, semi-major axis at 22,
                    // second value at 34. That value is formatted 13 wide with 12 implied decimals
                    // and its leading digit is dropped, leaving the 12 fraction digits; FromDat
                    // prepends '0.' when reading. E.g. 0.0066 becomes '0066' followed by spaces.
                    sw.WriteLine("17ELLIPSOI".PadRight(16) + "1" + new string(' ', 5) + ValueToFloatString(_datum.EllipsoidDefinition[0], 11, 4) + " " + ValueToFloatString(_datum.EllipsoidDefinition[1], 13, 12).Substring(1));
                }
                else
                {
                    // Known reference system: flag 0 and the code replace the ellipsoid values.
                    string ellip = _datum.ReferenceSystemCode;
                    // Only the code up to its first space is written, e.g. 'AB CD' becomes 'AB',
                    // padded to 8 at column 48.
                    if (ellip.IndexOf(" ") > -1) ellip = ellip.Substring(0, ellip.IndexOf(" "));
                    sw.WriteLine("17ELLIPSOI".PadRight(16) + "0" + new string(' ', 5) + new string(' ', 11) + " " + new string(' ', 11) + new string(' ', 3) + ellip.PadRight(8));
                }

                // Parameter robust
                sw.WriteLine("17ROBUST".PadRight(10) + ValueToFloatString(_adjustmentConfiguration.RobustCoefficient[0], 11, 4) + " " + ValueToFloatString(_adjustmentConfiguration.RobustCoefficient[1], 11, 4));
                // Parameter interne Zuverlässigkeit
                sw.WriteLine("18I.ZUVERL".PadRight(10) + new string(' ', 11) + " " + ValueToFloatString(_qualityReliability.LimitWi[0], 11, 4) + " " + ValueToFloatString(_qualityReliability.LimitErrorSecondKind[0], 11, 4) + new string(' ', 12) + new string(' ', 6) + ValueToFloatString(_qualityReliability.LimitWi[1], 6, 4) + " " + ValueToFloatString(_qualityReliability.LimitErrorSecondKind[1], 5, 1) + ValueToFloatString(_qualityReliability.LimitChiSquared, 5, 1));
                // Parameter externe Zuverlässigkeit
                int nrExtRel = 0;
                // The lines above write the robust coefficients at 10 and 22 (17ROBUST) and the
                // internal reliability limits (18I.ZUVERL): Wi planimetry at 22, second-kind
                // planimetry at 34, Wi altimetry at 63 (6 wide), second-kind altimetry at 70 and
                // chi-squared at 75 (5 wide, one decimal). External reliability is coded 1
                // BiggestNa, 2 Rectangle, 0 otherwise.
                if (_qualityReliability.ExternalReliabilityCalculation == LtopQualityReliability.ExternalReliabilityCalcMode.BiggestNa) nrExtRel = 1;
                else if (_qualityReliability.ExternalReliabilityCalculation == LtopQualityReliability.ExternalReliabilityCalcMode.Rectangle) nrExtRel = 2;
                // 18FIAB: mode digit at 16, then a fixed value at 22.
                sw.WriteLine("18FIAB".PadRight(16) + nrExtRel + new string(' ', 5) + ValueToFloatString(1000, 11, 4));
                // Fundpunkt (CoG)
                if (_datum.FundPointIsCogCoord)
                {
                    // With the centroid option the fund point coordinates are computed now from
                    // the coordinates file, while the name still comes from the datum. FromDat
                    // reads this 20 line back as fixed coordinates, so the centroid option itself
                    // is not kept in the file.
                    double[] coordCog = this.GetCoodinatesCog();
                    // 20 layout: name padded to 8 at column 2, then E, N and H in 11-wide fields
                    // at 10, 22 and 34; a name longer than 8 shifts the values.
                    sw.WriteLine("20" + _datum.FundPointName.PadRight(8) + ValueToFloatString(coordCog[0], 11, 4) + " " + ValueToFloatString(coordCog[1], 11, 4) + " " + ValueToFloatString(coordCog[2], 11, 4));
                }
                else
                {
                    // Fixed fund point: the stored coordinates go into the same layout.
                    sw.WriteLine("20" + _datum.FundPointName.PadRight(8) + ValueToFloatString(_datum.FundPointCoordinates[0], 11, 4) + " " + ValueToFloatString(_datum.FundPointCoordinates[1], 11, 4) + " " + ValueToFloatString(_datum.FundPointCoordinates[2], 11, 4));
                }
                // Variable Punkte
                if (_adjustmentConfiguration.AdjustType[0] == LtopAdjustment.AdjustmentType.ProvHzOrient) sw.WriteLine("30".PadRight(14)); // vorläufige Horizontalorientierung
                // For ProvHzOrient an unnamed 30 line is written first (above); FromDat reads a
                // blank 30 line that precedes every named one as this type. Variable points follow
                // one per line, names padded to 14 so they fill columns 2 to 15.
                for (int k = 0; k < _datum.VariablePointsNames[0].Length; ++k)
                {
                    sw.WriteLine("30" + _datum.VariablePointsNames[0][k].PadRight(14));
                }
                // In a free planimetric adjustment the control points are also written as 30
                // (variable) lines, except the fixed point and, in FixedPtsAndScale mode, the
                // reference-azimuth point; in Manual mode no point is excluded.
                if (_adjustmentConfiguration.AdjustType[0] == LtopAdjustment.AdjustmentType.Free)
                {
                    string additionalPoint = null;
                    // FixedPointName[0] is read only when the mode is not Manual; both excluded
                    // names are padded to 14 so they compare equal with the padded control-point
                    // names.
                    if (_adjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry != LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.Manual) additionalPoint = _adjustmentConfiguration.FreeAdjustDefinition.FixedPointName[0].PadRight(14); // Fixpunkt bei Freilagerung
                    string additionalPoint2 = null;
                    if (_adjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry == LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale) additionalPoint2 = _adjustmentConfiguration.FreeAdjustDefinition.RefAziPointName.PadRight(14); // Aziumtpunkt bei Freilagerung
                    for (int k = 0; k < _datum.ControlPointsNames[0].Length; ++k)
                    {
                        // A control point is skipped when its padded name equals either excluded
                        // name; string.CompareTo is culture-sensitive.
                        if (additionalPoint == null || _datum.ControlPointsNames[0][k].PadRight(14).CompareTo(additionalPoint) != 0)
                        {
                            if (additionalPoint2 == null || _datum.ControlPointsNames[0][k].PadRight(14).CompareTo(additionalPoint2) != 0)
                            {
                                sw.WriteLine("30" + _datum.ControlPointsNames[0][k].PadRight(14));
                            }
                        }
                    }
                }
                // Altimetry mirrors the planimetry lists with code 35: an unnamed 35 line for
                // ProvHzOrient, then the variable height points.
                if (_adjustmentConfiguration.AdjustType[1] == LtopAdjustment.AdjustmentType.ProvHzOrient) sw.WriteLine("35".PadRight(14)); // vorläufige Horizontalorientierung
                for (int k = 0; k < _datum.VariablePointsNames[1].Length; ++k)
                {
                    sw.WriteLine("35" + _datum.VariablePointsNames[1][k].PadRight(14));
                }
                // In a free altimetric adjustment every altimetric control point except the fixed
                // height point (none excluded in Manual mode) is written as a variable 35 line.
                if (_adjustmentConfiguration.AdjustType[1] == LtopAdjustment.AdjustmentType.Free)
                {
                    string additionalPoint = null;
                    if (_adjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModeAltimetry != LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.Manual) additionalPoint = _adjustmentConfiguration.FreeAdjustDefinition.FixedPointName[1].PadRight(14); // Fixpunkt bei Freilagerung
                    for (int k = 0; k < _datum.ControlPointsNames[1].Length; ++k)
                    {
                        if (additionalPoint == null || _datum.ControlPointsNames[1][k].PadRight(14).CompareTo(additionalPoint) != 0)
                        {
                            sw.WriteLine("35" + _datum.ControlPointsNames[1][k].PadRight(14));
                        }
                    }
                }
                // Varianzquellen für Fehlerellipsen
                for (int k = 0; k < _qualityReliability.RelativeErrorEllipses.Length; ++k)
                {
                    // Point pairs: first name at column 2 and second at 16, each padded to 14.
                    // Error ellipses use code 50, reliability rectangles 60, altimetric error
                    // intervals 55 and altimetric reliability intervals 65; FromDat appends pairs
                    // per code in file order.
                    sw.WriteLine("50" + _qualityReliability.RelativeErrorEllipses[k][0].PadRight(14) + _qualityReliability.RelativeErrorEllipses[k][1].PadRight(14));
                }
                // Varianzquellen für Zuverlässigkeitsrechtecke
                for (int k = 0; k < _qualityReliability.RelativeReliabilityRectangles.Length; ++k)
                {
                    sw.WriteLine("60" + _qualityReliability.RelativeReliabilityRectangles[k][0].PadRight(14) + _qualityReliability.RelativeReliabilityRectangles[k][1].PadRight(14));
                }
                // Varianzquellen für Höhenfehlerintervalle
                for (int k = 0; k < _qualityReliability.RelativeErrorsAltimetry.Length; ++k)
                {
                    sw.WriteLine("55" + _qualityReliability.RelativeErrorsAltimetry[k][0].PadRight(14) + _qualityReliability.RelativeErrorsAltimetry[k][1].PadRight(14));
                }
                // Varianzquellen für Höhenzuverlässigkeitsintervalle
                for (int k = 0; k < _qualityReliability.RelativeReliabilitiesAltimetry.Length; ++k)
                {
                    // After these pairs the 97ENDE line closes the parameter block; FromDat stops
                    // at the first line starting with 97.
                    sw.WriteLine("65" + _qualityReliability.RelativeReliabilitiesAltimetry[k][0].PadRight(14) + _qualityReliability.RelativeReliabilitiesAltimetry[k][1].PadRight(14));
                }

                // Parameter Ende
                sw.WriteLine("97ENDE");
            }
            catch (Exception)
            {
                // Any exception, such as a missing directory, a null field or a locked file, turns
                // into a false result; lines already written stay in the file, because the finally
                // block still closes it.
                error = true;
            }
            finally
            {
                // Closing the writer flushes its buffer before the underlying stream is closed.
                if (sw != null) sw.Close();
                if (fs != null) fs.Close();
            }

            return !error;
        }
        /// <summary>
        /// Liest die Parameter der Datei ein und wandelt sie in einen LtopSettings-Objekt um
        /// </summary>
        /// <param name="datFile">Datei, die eingelesen werden soll</param>
        /// <returns><c>true</c>, falls die Datei ordnungsgemäss eingelesen wurde</returns>
        public bool FromDat(string datFile)
        {
            // Parses a DAT file into fresh parameter objects. Lines are dispatched on their
            // leading code and values read from the same 0-based columns ToDat writes. After the
            // loop the method derives control points from the coordinates file, infers adjustment
            // types from point counts and sets the survey type. Any exception gives false, and the
            // objects keep whatever was parsed until then.
            FileStream fs = null;
            StreamReader sr = null;
            bool error = false;
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                fs = new FileStream(datFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs, Encoding.Default);
                // rechInt receives the digit of the 01RUNDUNG line, titleCounter decides which
                // title a 00 line fills, and varHz and varAlt collect the names of the 30 and 35
                // lines.
                int rechInt = 0;
                int titleCounter = 0;
                List<string> varHz = new List<string>();
                List<string> varAlt = new List<string>();

                // defaut params
                _adjustmentConfiguration = new LtopAdjustment();
                // Together with the adjustment object just above, all six parameter objects are
                // replaced with defaults, so any setting absent from the file takes its
                // constructor default rather than its previous value. _surveyType and
                // _measuresFile are not reset here.
                _datum = new LtopDatum();
                _funcModel = new LtopFunctional();
                _stochModel = new LtopStochastic();
                _qualityReliability = new LtopQualityReliability();
                _output = new LtopOutput();

                // Peek returns -1 at end of stream; a 97 line ends the loop earlier.
                while (sr.Peek() > -1)
                {
                    // Padding every line to 85 characters keeps all fixed-column Substring calls
                    // below in range on short lines; the furthest read ends at column 80.
                    string s = sr.ReadLine().PadRight(85);
                    // Eingabedatei
                    if (s.Substring(0, 2).CompareTo("IF") == 0)
                    {
                        // IF line: fields are split on spaces, so field 1 is the coordinates file
                        // and field 2 the measurements file, and a path containing spaces would be
                        // split apart. Relative paths are resolved against the DAT file's
                        // directory.
                        string[] fields = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields.Length > 1)
                        {
                            string kooFile = fields[1];
                            if (!Path.IsPathRooted(kooFile)) kooFile = Path.Combine(Path.GetDirectoryName(datFile), kooFile);
                            _datum.SetCoordinatesFilePath(kooFile);

                            // A measurements path is taken only if present; otherwise
                            // _measuresFile keeps its earlier value.
                            if (fields.Length > 2)
                            {
                                _measuresFile = fields[2];
                                if (!Path.IsPathRooted(_measuresFile)) _measuresFile = Path.Combine(Path.GetDirectoryName(datFile), _measuresFile);
                            }
                        }
                    }
                    // Ausgabedatei
                    else if (s.Substring(0, 2).CompareTo("OF") == 0)
                    {
                    }
                    // Titel
                    else if (s.Substring(0, 2).CompareTo("00") == 0)
                    {
                        // The first 00 line fills title 1 and every later one fills title 2, so a
                        // third title line replaces the second. The other element is carried over
                        // because SetTitleLines replaces the whole array.
                        string title = s.Substring(2).Trim();
                        if (titleCounter == 0) _output.SetTitleLines(new string[] { title, _output.TitleLines[1] });
                        else _output.SetTitleLines(new string[] { _output.TitleLines[0], title });
                        titleCounter++;
                    }
                    // Koordinaten-Verzeichnisse
                    else if (s.Substring(0, 7).CompareTo("01KOORD") == 0)
                    {
                        // Dimension digit at 16: 1 or 3 makes planimetry FixedPointsAsObs, 2 or 3
                        // altimetry; the assignments write directly into the array returned by
                        // AdjustType.
                        string dimensionCode = s.Substring(16, 1);
                        if (dimensionCode.CompareTo("1") == 0 || dimensionCode.CompareTo("3") == 0) _adjustmentConfiguration.AdjustType[0] = LtopAdjustment.AdjustmentType.FixedPointsAsObs;
                        if (dimensionCode.CompareTo("2") == 0 || dimensionCode.CompareTo("3") == 0) _adjustmentConfiguration.AdjustType[1] = LtopAdjustment.AdjustmentType.FixedPointsAsObs;
                        // Point-coordinate standard deviations come from 11-wide fields at 22 and
                        // 34 with the implied point after 7 characters, GNSS ones from 6-wide
                        // fields at 57 and 63 with it after 2.
                        _stochModel.SetStdDevPointsCoordinates(new double[] { FloatStringToValue(s.Substring(22, 11), 7), FloatStringToValue(s.Substring(34, 11), 7) });
                        _stochModel.SetStdDevGnssCoordinates(new double[] { FloatStringToValue(s.Substring(57, 6), 2), FloatStringToValue(s.Substring(63, 6), 2) });
                    }
                    // AV93 Kriterien
                    else if (s.Substring(0, 5).CompareTo("01KAT") == 0)
                    {
                        // TryParse leaves 0 when the column is blank or not a digit.
                        int toleranceLevel = 0; int.TryParse(s.Substring(16, 1), out toleranceLevel);
                        int pointCategory = 0; int.TryParse(s.Substring(28, 1), out pointCategory);
                        // The AV93 check is enabled only for tolerance 1 to 5 together with
                        // category 1 to 7, e.g. tolerance 3 with category 0 leaves it off; the raw
                        // values are stored either way.
                        _qualityReliability.SetCheckAv93Reliability(toleranceLevel > 0 && toleranceLevel < 6 && pointCategory > 0 && pointCategory < 8);
                        _qualityReliability.SetToleranceLevel(toleranceLevel);
                        _qualityReliability.SetPointCategory(pointCategory);
                    }
                    // Rundung der Koo-Systeme, Standard-Schätzwert empirische empirische Streuung der Koordinateneingabe
                    else if (s.Substring(0, 2).CompareTo("01") == 0)
                    {
                        // Any other 01 line, which after the 01KOORD and 01KAT tests is 01RUNDUNG:
                        // its digit goes into rechInt and the centering standard deviation is read
                        // at 22.
                        int.TryParse(s.Substring(16, 1), out rechInt);

                        _stochModel.SetStdDevCentering(FloatStringToValue(s.Substring(22, 11), 7));
                    }
                    // Iterationen Lage
                    else if (s.Substring(0, 2).CompareTo("02") == 0)
                    {
                        int iterations = 0;
                        // Iteration count in columns 15 and 16; the new array keeps the altimetric
                        // count because the setter replaces the whole array. The 03 branch below
                        // does the same for altimetry.
                        int.TryParse(s.Substring(15, 2), out iterations);
                        _adjustmentConfiguration.SetIterations(new int[] { iterations, _adjustmentConfiguration.Iterations[1] });
                    }
                    // Iterationen Hoehe
                    else if (s.Substring(0, 2).CompareTo("03") == 0)
                    {
                        int iterations = 0;
                        int.TryParse(s.Substring(15, 2), out iterations);
                        _adjustmentConfiguration.SetIterations(new int[] { _adjustmentConfiguration.Iterations[0], iterations });
                    }
                    // Parameter Abbruch
                    else if (s.Substring(0, 2).CompareTo("04") == 0)
                    {
                        // Break-off limit at column 10 with 7 characters before the implied point;
                        // the 05 branch below fills element [1] the same way.
                        double breakOff = FloatStringToValue(s.Substring(10, 11), 7);
                        _adjustmentConfiguration.SetBreakOffLimit(new double[] { breakOff, _adjustmentConfiguration.BreakOffLimit[1] });
                    }
                    // Parameter Abbruch
                    else if (s.Substring(0, 2).CompareTo("05") == 0)
                    {
                        double breakOff = FloatStringToValue(s.Substring(10, 11), 7);
                        _adjustmentConfiguration.SetBreakOffLimit(new double[] { _adjustmentConfiguration.BreakOffLimit[0], breakOff });
                    }
                    // Richtungsgruppen
                    else if (s.Substring(0, 4).CompareTo("06RI") == 0)
                    {
                        // Group id is the single character at 16, and a blank id skips the line.
                        // SetGroupDirections updates a group with the same id or adds one; the
                        // instrument name becomes null because 06RI lines carry none.
                        string gId = s.Substring(16, 1);
                        if (gId != " ") _stochModel.SetGroupDirections(new LtopStochastic.DirectionGroupsParameters(gId, null, FloatStringToValue(s.Substring(22, 11), 7)));
                    }
                    // Azimutgruppen
                    else if (s.Substring(0, 5).CompareTo("06AZI") == 0)
                    {
                        string gId = s.Substring(16, 1);
                        // The unknown-parameter code is the single character at 28 and the
                        // standard deviation is read at 34.
                        string aziUnknown = s.Substring(28, 1); // / AZ / DX
                        if (gId != " ") _stochModel.SetGroupAzimuths(new LtopStochastic.AzimuthsGroupsParameters(gId, aziUnknown, FloatStringToValue(s.Substring(34, 11), 7)));
                    }
                    // GNSS-Session
                    else if (s.Substring(0, 5).CompareTo("06GPS") == 0)
                    {
                        // Sessions accumulate: the existing array is copied into a list, the new
                        // session appended and the array replaced, so sessions keep file order and
                        // repeated names are all kept.
                        List<LtopFunctional.GnssSessionParameters> gpsParams = new List<LtopFunctional.GnssSessionParameters>();
                        if (_funcModel.GnssSessionParam != null && _funcModel.GnssSessionParam.Length > 0) gpsParams.AddRange(_funcModel.GnssSessionParam);
                        // Fields come from the columns ToDat writes, but the constructor order
                        // (name, translations E, N, H, rotations E, N, H, scales EN, H) differs
                        // from the column order, so translation H is read at 69 and rotation H at
                        // 57. TrimEnd with an empty array trims white space.
                        LtopFunctional.GnssSessionParameters parameters = new LtopFunctional.GnssSessionParameters(s.Substring(13, 7).TrimEnd(new char[0]), s.Substring(22, 11).Trim(), s.Substring(34, 11).Trim(), s.Substring(69, 1).Trim(), s.Substring(75, 4).Trim(), s.Substring(70, 5).Trim(), s.Substring(57, 6).Trim(), s.Substring(63, 6).Trim(), s.Substring(79, 1).Trim(), null);
                        gpsParams.Add(parameters);
                        _funcModel.SetGnssSessionParam(gpsParams.ToArray());
                    }
                    // Distanzen Massstab und Additionskonstanten
                    else if (s.Substring(0, 2).CompareTo("06") == 0)
                    {
                        // Addition
                        if (s.Substring(14, 3).CompareTo("100") == 0)
                        {
                            // One line may carry both an addition-constant id at 27 and a scale id
                            // at 28; the constant value is read from 57 and the scale value from
                            // 34.
                            string constId = s.Substring(27, 1).Trim();
                            string scaleId = s.Substring(28, 1).Trim();
                            // A blank value field leaves NaN, which the branches below store as
                            // Unknown; a filled field gives FixedValue. E.g. id 'A' at 27 with
                            // columns 57 to 62 blank yields constant A as Unknown with value NaN.
                            double add = double.NaN; if (s.Substring(57, 6).Trim() != "") add = FloatStringToValue(s.Substring(57, 6), 2);
                            double scale = double.NaN; if (s.Substring(34, 11).Trim() != "") scale = FloatStringToValue(s.Substring(34, 11), 7);
                            if (constId.Length > 0)
                            {
                                if (double.IsNaN(add)) _stochModel.SetFixedAdditionConstant(new LtopStochastic.ConstantOrScale(constId, LtopStochastic.CorrOrConstValueType.Unknown, add));
                                else _stochModel.SetFixedAdditionConstant(new LtopStochastic.ConstantOrScale(constId, LtopStochastic.CorrOrConstValueType.FixedValue, add));
                            }
                            if (scaleId.Length > 0)
                            {
                                if (double.IsNaN(scale)) _stochModel.SetFixedScaleCorrection(new LtopStochastic.ConstantOrScale(scaleId, LtopStochastic.CorrOrConstValueType.Unknown, scale));
                                else _stochModel.SetFixedScaleCorrection(new LtopStochastic.ConstantOrScale(scaleId, LtopStochastic.CorrOrConstValueType.FixedValue, scale));
                            }
                        }
                        else
                        {
                            // Any other 06 line is a distance group: id at 16 (blank skips),
                            // addition-constant id at 27, scale id at 28, A at 34, instrument at
                            // 49, B at 57 and C at 63.
                            string gId = s.Substring(16, 1);
                            if (gId != " ")
                            {
                                string addId = s.Substring(27, 1).Trim();
                                string scaleId = s.Substring(28, 1).Trim();
                                _stochModel.SetGroupDistances(new LtopStochastic.DistancesGroupsParameters(gId, s.Substring(49, 8).TrimEnd(new char[0]), addId, scaleId, FloatStringToValue(s.Substring(34, 11), 7), FloatStringToValue(s.Substring(57, 6), 2), FloatStringToValue(s.Substring(63, 6), 2)));
                            }
                        }
                    }
                    // StdMF Richtungen und Azimute
                    else if (s.Substring(0, 2).CompareTo("07") == 0)
                    {
                        // Direction and azimuth standard deviations at columns 10 and 22.
                        _stochModel.SetStdDevDirections(FloatStringToValue(s.Substring(10, 11), 7));
                        _stochModel.SetStdDevAzimuths(FloatStringToValue(s.Substring(22, 11), 7));
                    }
                    // StdMF DISTANZEN
                    else if (s.Substring(0, 2).CompareTo("08") == 0)
                    {
                        // Distance terms in array order: constant term at 10, per-km term at 34,
                        // per-km² term at 57.
                        _stochModel.SetStdDevDistances(new double[] { FloatStringToValue(s.Substring(10, 11), 7), FloatStringToValue(s.Substring(34, 11), 7), FloatStringToValue(s.Substring(57, 6), 2) });
                        _stochModel.SetStdDevDistancesInstrument(s.Substring(49, 8).TrimEnd(new char[0]));
                        int distReduction = 0; int.TryParse(s.Substring(28, 1), out distReduction);
                        // The mode is first reset to VerticalAngles and changed only for digit 1
                        // at column 28, so any other digit means vertical angles.
                        _funcModel.SetDistanceReductionMode(LtopFunctional.DistRedMode.VerticalAngles);
                        if (distReduction == 1) _funcModel.SetDistanceReductionMode(LtopFunctional.DistRedMode.HeightsOnly);
                    }
                    // StdMF horizontale Distanzen
                    else if (s.Substring(0, 2).CompareTo("09") == 0)
                    {
                        _stochModel.SetStdDevDistancesAccessiblePts(FloatStringToValue(s.Substring(10, 11), 7));
                        _stochModel.SetStdDevDistancesInaccessiblePts(FloatStringToValue(s.Substring(22, 11), 7));
                    }
                    // StdMF Zenitalwinkel
                    else if (s.Substring(0, 2).CompareTo("10") == 0)
                    {
                        _stochModel.SetStdDevVerticalAngles(FloatStringToValue(s.Substring(10, 11), 7));
                    }
                    // StdMF IH-SH
                    else if (s.Substring(0, 2).CompareTo("11") == 0)
                    {
                        _stochModel.SetStdDevHiHsDiffAccessiblePts(FloatStringToValue(s.Substring(10, 11), 7));
                        _stochModel.SetStdDevHiHsDiffInaccessiblePts(FloatStringToValue(s.Substring(22, 11), 7));
                    }
                    // StdMF Refraktion
                    else if (s.Substring(0, 2).CompareTo("12") == 0)
                    {
                        // Refraction coefficient at 10 and its standard deviation at 22, read like
                        // the other 09 to 12 lines.
                        _stochModel.SetRefractionCoefficient(FloatStringToValue(s.Substring(10, 11), 7));
                        _stochModel.SetStdDevRefraction(FloatStringToValue(s.Substring(22, 11), 7));
                    }
                    // hw-Differenzen
                    else if (s.Substring(0, 2).CompareTo("13") == 0)
                    {
                        _stochModel.SetNonReciprocalMultFactor(FloatStringToValue(s.Substring(10, 11), 7));
                        _stochModel.SetStdDevHeightDiffLevelling(FloatStringToValue(s.Substring(22, 11), 7));
                        // Reciprocal-mode digit at 40: 1 Unilateral, 2 Individual, anything else
                        // Averaged, so a 13 line always overrides the constructor default
                        // Individual.
                        int modeReciprocal = 0; int.TryParse(s.Substring(40, 1), out modeReciprocal);
                        if (modeReciprocal == 1) _stochModel.SetReciprocalHeightDifferencesHandling(LtopStochastic.ReciprocalHeightDiffMode.Unilateral);
                        else if (modeReciprocal == 2) _stochModel.SetReciprocalHeightDifferencesHandling(LtopStochastic.ReciprocalHeightDiffMode.Individual);
                        else _stochModel.SetReciprocalHeightDifferencesHandling(LtopStochastic.ReciprocalHeightDiffMode.Averaged);
                    }
                    // Ausgabedateien
                    else if (s.Substring(0, 2).CompareTo("15") == 0)
                    {
                        int outputType = 0;
                        int.TryParse(s.Substring(16, 1), out outputType);
                        // Output digit at 16: 1 or 3 enables variance-covariance matrices, 2 or 3
                        // normal equations.
                        _output.SetWriteVarianceCovarMatrices(outputType == 1 || outputType == 3);
                        _output.SetWriteNormalEquMatrices(outputType == 2 || outputType == 3);
                        // 1/2 Q, A/N
                        int coeffMatrixType = 0;
                        // Coefficient-matrix flag at 28; only 1 enables it.
                        int.TryParse(s.Substring(28, 1), out coeffMatrixType);
                        _output.SetWriteCoefficientsMatrix(coeffMatrixType == 1);
                    }
                    // Preanalyze
                    else if (s.Substring(0, 2).CompareTo("16") == 0)
                    {
                        int preAnalyse = 0;
                        int.TryParse(s.Substring(16, 1), out preAnalyse);
                        // Any positive digit at 16 enables the single preanalysis flag, whichever
                        // dimensions the value named.
                        _adjustmentConfiguration.SetPreanalysis(preAnalyse > 0);
                    }
                    // Ellipsoid
                    else if (s.Substring(0, 10).CompareTo("17ELLIPSOI") == 0)
                    {
                        // 17ELLIPSOI is tested before the general 17 branch, which would also
                        // match it.
                        int kooSys = 0;
                        int.TryParse(s.Substring(16, 1), out kooSys);
                        if (kooSys == 0)
                        {
                            // Flag 0: the reference system code is read at 48 (8 characters,
                            // trailing spaces removed) and the ellipsoid definition is cleared to
                            // null.
                            _datum.SetReferenceSystemCode(s.Substring(48, 8).TrimEnd(new char[0]));
                            _datum.SetEllipsoidDefinition(null);
                        }
                        else
                        {
                            _datum.SetReferenceSystemCode(null);
                            // Any other flag: custom ellipsoid. The 12 digits at 34 are the
                            // fraction ToDat wrote without its leading digit, so '0.' is prepended
                            // before parsing, and a parse failure leaves 0. The semi-major axis is
                            // read at 22.
                            double eccentricity = 0; double.TryParse("0." + s.Substring(34, 12).TrimEnd(new char[0]), out eccentricity);
                            _datum.SetEllipsoidDefinition(new double[] { FloatStringToValue(s.Substring(22, 11), 7), eccentricity });
                        }
                    }
                    // Robust
                    else if (s.Substring(0, 8).CompareTo("17ROBUST") == 0)
                    {
                        // Robust coefficients at columns 10 and 22.
                        _adjustmentConfiguration.SetRobustCoefficient(new double[] { FloatStringToValue(s.Substring(10, 11), 7), FloatStringToValue(s.Substring(22, 11), 7) });
                    }
                    // Vertrauensbereich, kartesische Koordinaten, Landeskoordinaten, Landeskoordinaten mit anschliessender Auswertung für Momentanpunkte, Landeskoordinaten für Ingenieurvermssung, Sprache
                    else if (s.Substring(0, 2).CompareTo("17") == 0)
                    {
                        // General 17 line (17PROGVERS): the digit at 16 gives confidence 95 for 1
                        // and 39 for anything else, and azimuth reduction for 3 or 5; e.g. 4 gives
                        // confidence 39 without azimuth reduction.
                        int confLevel = 0; int.TryParse(s.Substring(16, 1), out confLevel);
                        if (confLevel == 1) _qualityReliability.SetConfidenceLevel(95);
                        else _qualityReliability.SetConfidenceLevel(39);
                        _funcModel.SetAzimuthReduction(confLevel == 3 || confLevel == 5);
                        int poleTide = 0;
                        int.TryParse(s.Substring(28, 1), out poleTide);
                        // Any positive digit at 28 turns on vertical deflections and geoid
                        // heights.
                        _funcModel.SetConsiderVerDevGeoidQuotes(poleTide > 0);
                        int lang = 0;
                        int.TryParse(s.Substring(40, 1), out lang);
                        // Language digit at 40: 1 fr, 2 it, 3 en, anything else de.
                        if (lang == 1) _output.SetLanguageId("fr");
                        else if (lang == 2) _output.SetLanguageId("it");
                        else if (lang == 3) _output.SetLanguageId("en");
                        else _output.SetLanguageId("de");
                        int prnLines = 0;
                        int.TryParse(s.Substring(57, 2), out prnLines);
                        // Two-digit lines per page at 57; a blank field stores 0, which ToDat
                        // writes back as 62.
                        _output.SetPrnLinesPerPage(prnLines);
                    }
                    // Externe Zuverlässigkeit
                    else if (s.Substring(0, 6).CompareTo("18FIAB") == 0)
                    {
                        // 18FIAB is tested before the general 18 branch. Mode digit at 16: 1
                        // BiggestNa, 2 Rectangle, anything else None.
                        int calcType = 0;
                        int.TryParse(s.Substring(16, 1), out calcType);
                        if (calcType == 1) _qualityReliability.SetExternalReliabilityCalculation(LtopQualityReliability.ExternalReliabilityCalcMode.BiggestNa);
                        else if (calcType == 2) _qualityReliability.SetExternalReliabilityCalculation(LtopQualityReliability.ExternalReliabilityCalcMode.Rectangle);
                        else _qualityReliability.SetExternalReliabilityCalculation(LtopQualityReliability.ExternalReliabilityCalcMode.None);
                    }
                    // Interne Zuverlässigkeit
                    else if (s.Substring(0, 2).CompareTo("18") == 0)
                    {
                        // Wi limits at 22 and 63, second-kind limits at 34 and 70, chi-squared at
                        // 75; the 5-wide fields have their implied point after 4 characters.
                        _qualityReliability.SetLimitWi(new double[] { FloatStringToValue(s.Substring(22, 11), 7), FloatStringToValue(s.Substring(63, 6), 2) });
                        _qualityReliability.SetLimitErrorSecondKind(new double[] { FloatStringToValue(s.Substring(34, 11), 7), FloatStringToValue(s.Substring(70, 5), 4) });
                        _qualityReliability.SetLimitChiSquared(FloatStringToValue(s.Substring(75, 5), 4));
                    }
                    // Fundpunktkoordinaten
                    else if (s.Substring(0, 2).CompareTo("20") == 0)
                    {
                        // A 20 line always sets fixed coordinates, so a centroid fund point
                        // written by ToDat comes back as plain coordinates. Name at 2 (8
                        // characters), E, N and H at 10, 22 and 34.
                        _datum.SetFundPointIsCogCoord(false);
                        _datum.SetFundPointName(s.Substring(2, 8).TrimEnd(new char[0]));
                        _datum.SetFundPointCoordinates(new double[] { FloatStringToValue(s.Substring(10, 11), 7), FloatStringToValue(s.Substring(22, 11), 7), FloatStringToValue(s.Substring(34, 11), 7) });
                    }
                    // Variable Punkte 2D
                    else if (s.Substring(0, 2).CompareTo("30") == 0)
                    {
                        // Names are cut to 14 columns and trimmed at the end, as the point names of the
                        // coordinates file are.
                        string pointName = s.Substring(2, 14).TrimEnd(new char[0]);
                        // A blank 30 line sets ProvHzOrient only when no named 30 line came before
                        // it; later blank lines are ignored.
                        if (pointName.Trim().Length > 0) varHz.Add(pointName);
                        else if (varHz.Count == 0) _adjustmentConfiguration.AdjustType[0] = LtopAdjustment.AdjustmentType.ProvHzOrient;
                    }
                    // Variable Punkte 1D
                    else if (s.Substring(0, 2).CompareTo("35") == 0)
                    {
                        string pointName = s.Substring(2, 14).TrimEnd(new char[0]);
                        // 35 lines collect altimetric variable points with the same blank-line
                        // rule.
                        if (pointName.Trim().Length > 0) varAlt.Add(pointName);
                        else if (varAlt.Count == 0) _adjustmentConfiguration.AdjustType[1] = LtopAdjustment.AdjustmentType.ProvHzOrient;
                    }
                    // ElRel 2D
                    else if (s.Substring(0, 2).CompareTo("50") == 0)
                    {
                        // A pair is kept only when both names are present and differ; each
                        // accepted pair is appended to the existing list, preserving file order.
                        string point1 = s.Substring(2, 14).TrimEnd(new char[0]);
                        string point2 = s.Substring(16, 14).TrimEnd(new char[0]);
                        if (point1.Length > 0 && point2.Length > 0 && point1.CompareTo(point2) != 0)
                        {
                            List<string[]> relEls = new List<string[]>();
                            if (_qualityReliability.RelativeErrorEllipses != null && _qualityReliability.RelativeErrorEllipses.Length > 0) relEls.AddRange(_qualityReliability.RelativeErrorEllipses);
                            relEls.Add(new string[] { point1, point2 });
                            _qualityReliability.SetRelativeErrorEllipses(relEls.ToArray());
                        }
                    }
                    // ElRel Alt
                    else if (s.Substring(0, 2).CompareTo("55") == 0)
                    {
                        // Altimetric error intervals (55) follow the same pair rules.
                        string point1 = s.Substring(2, 14).TrimEnd(new char[0]);
                        string point2 = s.Substring(16, 14).TrimEnd(new char[0]);
                        if (point1.Length > 0 && point2.Length > 0 && point1.CompareTo(point2) != 0)
                        {
                            List<string[]> relEls = new List<string[]>();
                            if (_qualityReliability.RelativeErrorsAltimetry != null && _qualityReliability.RelativeErrorsAltimetry.Length > 0) relEls.AddRange(_qualityReliability.RelativeErrorsAltimetry);
                            relEls.Add(new string[] { point1, point2 });
                            _qualityReliability.SetRelativeErrorsAltimetry(relEls.ToArray());
                        }
                    }
                    // ZuvRe
                    else if (s.Substring(0, 2).CompareTo("60") == 0)
                    {
                        // Reliability rectangles (60) follow the same pair rules.
                        string point1 = s.Substring(2, 14).TrimEnd(new char[0]);
                        string point2 = s.Substring(16, 14).TrimEnd(new char[0]);
                        if (point1.Length > 0 && point2.Length > 0 && point1.CompareTo(point2) != 0)
                        {
                            List<string[]> zuvRes = new List<string[]>();
                            if (_qualityReliability.RelativeReliabilityRectangles != null && _qualityReliability.RelativeReliabilityRectangles.Length > 0) zuvRes.AddRange(_qualityReliability.RelativeReliabilityRectangles);
                            zuvRes.Add(new string[] { point1, point2 });
                            _qualityReliability.SetRelativeReliabilityRectangles(zuvRes.ToArray());
                        }
                    }
                    // Höhenzuverlässigkeit
                    else if (s.Substring(0, 2).CompareTo("65") == 0)
                    {
                        // Altimetric reliability intervals (65) follow the same pair rules.
                        string point1 = s.Substring(2, 14).TrimEnd(new char[0]);
                        string point2 = s.Substring(16, 14).TrimEnd(new char[0]);
                        if (point1.Length > 0 && point2.Length > 0 && point1.CompareTo(point2) != 0)
                        {
                            List<string[]> zuvRes = new List<string[]>();
                            if (_qualityReliability.RelativeReliabilitiesAltimetry != null && _qualityReliability.RelativeReliabilitiesAltimetry.Length > 0) zuvRes.AddRange(_qualityReliability.RelativeReliabilitiesAltimetry);
                            zuvRes.Add(new string[] { point1, point2 });
                            _qualityReliability.SetRelativeReliabilitiesAltimetry(zuvRes.ToArray());
                        }
                    }
                    // Ende der Datei
                    else if (s.Substring(0, 2).CompareTo("97") == 0)
                    {
                        // 97 marks the end of the parameters; later lines are not read.
                        break;
                    }
                }
                // nachgefuehrte Zusatzparameter
                _output.SetWritePrnFile(true);
                // The PRN flag was set to true above for every file read. The collected names
                // become the variable point lists, empty arrays when the file had none.
                _datum.SetVariablePointsNames(new string[][] { varHz.ToArray(), varAlt.ToArray() });
                List<string> conHz = new List<string>();
                List<string> conAlt = new List<string>();
                if (_datum.CoordinatesFilePath != null && File.Exists(_datum.CoordinatesFilePath))
                {
                    // This block runs only when the coordinates file exists; otherwise
                    // ControlPointsNames keeps the null of the fresh LtopDatum. A failed read
                    // throws on purpose, which ends FromDat with false.
                    List<DataExtractor> KooExt1 = null;
                    FileProcessor KooFileProc1 = null;
                    if (!ParametersWindow.ReadCoordinatesFile(_datum.CoordinatesFilePath, ref KooExt1, ref KooFileProc1)) { throw new Exception(); }
                    // Every extracted point is stored as PointsData, copied from the extractor's
                    // point collection.
                    Point[] pt = new Point[KooExt1[0].ExtractedPoints.Count];
                    KooExt1[0].ExtractedPoints.Values.CopyTo(pt, 0);
                    _datum.SetPointsData(pt);
                    // Points are walked in extraction order: a 2D or 3D point not listed as
                    // variable becomes a planimetric control point, a 1D or 3D point not listed as
                    // variable an altimetric one, and points without id are skipped. E.g. a 3D
                    // point A named only on a 30 line becomes an altimetric control point but not
                    // a planimetric one.
                    for (int k = 0; k < KooExt1[0].ExtractionOrder.Count; ++k)
                    {
                        Point pkt = (Point)KooExt1[0].ExtractedPoints[KooExt1[0].ExtractionOrder[k]];
                        if (pkt.GetDimension() == Dimension.Position_2D || pkt.GetDimension() == Dimension.PositionAndHeight_3D)
                        {
                            if (pkt.Id != null && !varHz.Contains(pkt.Id.ToString())) conHz.Add(pkt.Id.ToString());
                        }
                        if (pkt.GetDimension() == Dimension.Height_1D || pkt.GetDimension() == Dimension.PositionAndHeight_3D)
                        {
                            if (pkt.Id != null && !varAlt.Contains(pkt.Id.ToString())) conAlt.Add(pkt.Id.ToString());
                        }
                    }
                    _datum.SetControlPointsNames(new string[][] { conHz.ToArray(), conAlt.ToArray() });
                }
                // When the file did not set ProvHzOrient or FixedPointsAsObs and both control and
                // variable points exist, the type is inferred: more than one control point gives
                // Constrained, exactly one gives Free. E.g. file points A, B, C with C on a 30
                // line leave A and B as control, so planimetry becomes Constrained. Otherwise the
                // type stays as read, None by default.
                if (conHz.Count > 0 && varHz.Count > 0 && _adjustmentConfiguration.AdjustType[0] != LtopAdjustment.AdjustmentType.ProvHzOrient && _adjustmentConfiguration.AdjustType[0] != LtopAdjustment.AdjustmentType.FixedPointsAsObs)
                {
                    if (conHz.Count > 1) _adjustmentConfiguration.AdjustType[0] = LtopAdjustment.AdjustmentType.Constrained; else _adjustmentConfiguration.AdjustType[0] = LtopAdjustment.AdjustmentType.Free;
                }
                // Same inference for altimetry from the 35 points and the altimetric control
                // points.
                if (conAlt.Count > 0 && varAlt.Count > 0 && _adjustmentConfiguration.AdjustType[1] != LtopAdjustment.AdjustmentType.ProvHzOrient && _adjustmentConfiguration.AdjustType[1] != LtopAdjustment.AdjustmentType.FixedPointsAsObs)
                {
                    if (conAlt.Count > 1) _adjustmentConfiguration.AdjustType[1] = LtopAdjustment.AdjustmentType.Constrained; else _adjustmentConfiguration.AdjustType[1] = LtopAdjustment.AdjustmentType.Free;
                }
                // Survey type: a null code or one not starting with 'CH' (case-sensitive) gives
                // SpecialApplication when azimuth reduction or geoid heights are on, otherwise
                // EngineeringSurvey.
                if (_datum.ReferenceSystemCode == null || !_datum.ReferenceSystemCode.StartsWith("CH"))
                {
                    if (_funcModel.AzimuthReduction || _funcModel.ConsiderVerDevGeoidQuotes) _surveyType = SurveyType.SpecialApplication;
                    else _surveyType = SurveyType.EngineeringSurvey;
                }
                else
                {
                    // A code starting with 'CH' gives NationalSurvey with either model flag,
                    // CadastralSurvey when a tolerance level or point category above 0 was read,
                    // otherwise EngineeringSurvey.
                    if (_funcModel.AzimuthReduction || _funcModel.ConsiderVerDevGeoidQuotes) _surveyType = SurveyType.NationalSurvey;
                    else if (_qualityReliability.ToleranceLevel > 0 || _qualityReliability.PointCategory > 0) _surveyType = SurveyType.CadastralSurvey;
                    else _surveyType = SurveyType.EngineeringSurvey;
                }
            }
            catch (Exception)
            {
                // Any exception, including the one thrown for an unreadable coordinates file,
                // gives false; values parsed before the failure stay in the replaced objects.
                error = true;
            }
            finally
            {
                if (sr != null) sr.Close();
                if (fs != null) fs.Close();
            }
            return !error;
        }

        /// <summary>
        /// Reads a fixed-width DAT field written by ValueToFloatString. A field already containing
        /// the current culture's decimal separator is parsed as it is; otherwise the separator is
        /// inserted after floatDecimalPosition characters. A field that does not parse yields 0.
        /// </summary>
        private static double FloatStringToValue(string value, int floatDecimalPosition)
        {
            if (value.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) == -1)
            {
                if (floatDecimalPosition > 0)
                {
                    // Splits at the implied position: with a '.' culture, '      25   ' and
                    // position 7 give '      2' + '.' + '5   ', which parses as 2.5.
                    value = value.Substring(0, floatDecimalPosition).TrimEnd(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray())
                    + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + value.Substring(floatDecimalPosition);
                    // After trimming, a bare '-.' prefix gains a zero, so '-.5' becomes '-0.5'.
                    value = value.Trim().Replace("-" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "-0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    // A field with no integer digit, such as '.5' or a blank field that became
                    // '.', gets a leading '0'; the blank field therefore parses as 0.
                    if (value.StartsWith(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) value = "0" + value;
                }
                else if (floatDecimalPosition < 0)
                {
                    // Negative positions scale the digits down: the field follows '0.' and that
                    // many zeros, with spaces turned into zeros, so '12' with position -2 becomes
                    // '0.0012'.
                    value = "0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + new string('0', Math.Abs(floatDecimalPosition)) + value.Replace(" ", "0");
                    if (value.StartsWith("-")) value = "-" + value.Replace("-", "");
                }
            }
            double result = 0;
            // TryParse uses the current culture and sets result to 0 when parsing fails.
            double.TryParse(value, out result);
            return result;
        }

        /// <summary>
        /// Berechnet den Schwerpunkt der geladenen Koordinaten und gibt ihn als Fundpunkt von LTOP zurück
        /// </summary>
        /// <returns>Schwerpunkt aller geladenen Koordinaten oder, im Fehlerfall, aktueller, zwangsfreier Fundpunkt</returns>
        private double[] GetCoodinatesCog()
        {
            // Any failure, including an unreadable file, falls back to the datum's current fund
            // point coordinates, copied into a new array.
            try
            {
                // Loads the points again from the coordinates path; a null result means the read
                // failed and triggers the fallback.
                List<Point> points = this.ReadCoordinatesFile();
                double sumE = 0, sumN = 0, sumH = 0, counterHz = 0, counterAlt = 0;
                if (points != null)
                {
                    for (int i = 0; i < points.Count; ++i)
                    {
                        if (points[i] != null)
                        {
                            // Position sums take 2D and 3D points, height sums 1D and 3D points,
                            // so a 3D point contributes to both.
                            if (points[i].GetDimension() == Dimension.Position_2D || points[i].GetDimension() == Dimension.PositionAndHeight_3D)
                            {
                                sumE += points[i].E;
                                sumN += points[i].N;
                                counterHz++;
                            }
                            if (points[i].GetDimension() == Dimension.Height_1D || points[i].GetDimension() == Dimension.PositionAndHeight_3D)
                            {
                                sumH += points[i].H;
                                counterAlt++;
                            }
                        }
                    }
                }
                else throw new Exception();
                double[] result = new double[3];
                // Means per component: E and N average the position points, H the height points;
                // 3D points (10, 20, 5) and (30, 40, 7) plus a 1D height 9 give (20, 30, 7).
                // Without height points H is 0.
                if (counterHz > 0 && counterAlt > 0)
                {
                    result[0] = sumE / counterHz; result[1] = sumN / counterHz; result[2] = sumH / counterAlt;
                }
                else if (counterHz > 0 && counterAlt == 0)
                {
                    result[0] = sumE / counterHz; result[1] = sumN / counterHz; result[2] = 0;
                }
                else
                {
                    // Only heights: E and N are 0. With no points at all, 0 divided by 0 makes H
                    // NaN.
                    result[0] = 0; result[1] = 0; result[2] = sumH / counterAlt;
                }
                return result;
            }
            catch (Exception)
            {
                return new double[] { _datum.FundPointCoordinates[0], _datum.FundPointCoordinates[1], _datum.FundPointCoordinates[2] };
            }
        }

        /// <summary>
        /// <c>FileProcessor</c> reading content of file
        /// </summary>
        /// <returns>Extracted list of points or null</returns>
        internal List<Point> ReadCoordinatesFile()
        {
            // Returns the points of the datum's coordinates file in extraction order, or null if
            // reading throws.
            List<Point> ret = new List<Point>();
            try
            {
                List<DataExtractor> extractors = new List<DataExtractor>();
                extractors.Add(new DataExtractor(3));
                // The file is processed through a single extractor, whose results are read back
                // from extractors[0] after Run.
                FileProcessor fileProcessor = new FileProcessor("KooFile_Input", _datum.CoordinatesFilePath, null, ref extractors, int.MaxValue, null, null, MainForm.LangCulture, true);
                fileProcessor.Run();
                for (int i = 0; i < extractors[0].ExtractionOrder.Count; ++i)
                {
                    // Each point is fetched by the key listed in ExtractionOrder, so the list
                    // follows that order.
                    Point pt = (Point)extractors[0].ExtractedPoints[extractors[0].ExtractionOrder[i]];
                    ret.Add(pt);
                }
            }
            catch (Exception) { ret = null; }
            return ret;
        }

        #endregion

        #region internal LtopSettings-objects

        /// <summary>
        /// Art der Koordinatenvermessung
        /// </summary>
        public enum SurveyType
        {
            /// <summary>
            /// Art der Vermessung ist unbekannt
            /// </summary>
            Undefined = -1,
            /// <summary>
            /// Landeskoordinaten
            /// </summary>
            NationalSurvey = 0,
            /// <summary>
            /// Landeskoordinaten mit nachfolgender kadastraler Auswertung
            /// </summary>
            CadastralSurvey = 1,
            /// <summary>
            /// Landeskoordinaten mit nachfolgender ingenieurtechnischer Auswertung
            /// </summary>
            EngineeringSurvey = 2,
            /// <summary>
            /// Kartesisch, Landeskoordinaten oder Landeskoordinaten mit nachfoldender Auswertung von Momentanpunkten (definitive Momentanpunkte sind in Landeskoordinaten)
            /// </summary>
            SpecialApplication = 3
        }

        /// <summary>
        /// Die Berechnungsparameter für LTOP
        /// </summary>
        [Serializable()]
        public class LtopAdjustment
        {
            /// <summary>
            /// Two entries, [0] planimetry and [1] altimetry. AdjustType returns this array itself,
            /// so FromDat and other callers change the types by writing into it.
            /// </summary>
            private LtopAdjustment.AdjustmentType[] _adjustmentType;
            private FreeAdjustDef _freeAdjustmentDef;
            private bool _preanalysis;
            /// <summary>
            /// Robust coefficients per dimension; the summaries report robust estimation for a
            /// value above 0.
            /// </summary>
            private double[] _robust;
            private int[] _iterations;
            private double[] _breakOff;

            /// <summary>
            /// Gibt an, ob die Planimetrie frei ausgeglichen werden soll
            /// </summary>
            /// <returns><c>true</c>, falls eine freie Ausgleichung in der Planimetrie durchgeführt werden soll</returns>
            public bool FreeAdjustmentInPlanimetry()
            {
                return this._adjustmentType[0] == LtopSettings.LtopAdjustment.AdjustmentType.Free;
            }
            /// <summary>
            /// Falls eine freie Ausgleichung in der Planimetrie durchgeführt werden soll gibt <c>GetFreeAdjustmentParametersPlanimetry</c> der Fixpunkt (<c>station</c>), der Referenzazimutpunkt (<c>refPoint</c>), die Art des Referenzazimuts (<c>aziType</c>; "AZ" für Azimut, "SX" für Sextantenwert) und der Wert des Referenzazimuts (<c>aziValue</c>; AZ in Gon, SX in mm/km).
            /// </summary>
            /// <param name="station">Der Fixpunkt für die freie Planimetrie bzw. null oder leere Zeichenkette falls kein Fixpunkt vorhanden ist</param>
            /// <param name="refPoint">Der Referenzazimut- bzw. Skalenpunkt für die freie Planimetrie bzw. null oder leere Zeichenkette falls kein Referenzazimut- bzw. Skalenpunkt vorhanden ist</param>
            /// <param name="aziType">Die Art des Referenzazimuts für die freie Planimetrie ("AZ" für Azimut, "SX" für Sextantenwert) bzw. null oder leere Zeichenkette falls kein Referenzazimut vorhanden ist</param>
            /// <param name="aziValue">Der Wert des Referenzazimuts (AZ in Gon oder SX in mm/km) bzw. double.NaN falls kein Referenzazimut vorhanden ist</param>
            public bool GetFreeAdjustmentParametersPlanimetry(out string station, out string refPoint, out string aziType, out double aziValue)
            {
                // Returns definition data only when planimetry is Free and the mode is not Manual.
                // FixedPtAndFictiveAzi returns fixed point, reference point, azimuth type and
                // value; the other non-Manual mode returns fixed point and reference point with
                // type null and value NaN. Otherwise all outputs are null or NaN and the result is
                // false.
                if (FreeAdjustmentInPlanimetry() && _freeAdjustmentDef.FreeDefinitionModePlanimetry != LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.Manual)
                {
                    if (_freeAdjustmentDef.FreeDefinitionModePlanimetry == LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
                    {
                        station = _freeAdjustmentDef.FixedPointName[0];
                        refPoint = _freeAdjustmentDef.RefAziPointName;
                        aziType = _freeAdjustmentDef.RefAziType;
                        aziValue = _freeAdjustmentDef.RefAziValue;
                        return true;
                    }
                    else
                    {
                        station = _freeAdjustmentDef.FixedPointName[0];
                        refPoint = _freeAdjustmentDef.RefAziPointName;
                        aziType = null;
                        aziValue = double.NaN;
                        return true;
                    }
                }
                station = null;
                refPoint = null;
                aziType = null;
                aziValue = double.NaN;
                return false;
            }
            /// <summary>
            /// Gibt an, ob die Höhe frei ausgeglichen werden soll
            /// </summary>
            /// <returns><c>true</c>, falls eine freie Ausgleichung in der Höhe durchgeführt werden soll</returns>
            public bool FreeAdjustmentInAltimetry()
            {
                return this._adjustmentType[1] == LtopSettings.LtopAdjustment.AdjustmentType.Free;
            }
            /// <summary>
            /// Ist eine Hilfsmess-Datei mit den relevanten Input für die freie Networkadjustierung zu generieren
            /// </summary>
            /// <returns><c>true</c>, falls diese Hilfsmess-Datei zu generieren ist</returns>
            public bool GenerateSeparateMesForFreeAdjustment()
            {
                return _freeAdjustmentDef.SeparateMesFile;
            }

            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LtopAdjustment</c>. Die Felder werden mit Standardwerten initilisiert.
            /// </summary>
            public LtopAdjustment()
            {
                // Defaults: both dimensions None (the zero value of a new enum array), no
                // preanalysis, robust 2.5, one iteration and break-off 20 per dimension.
                _adjustmentType = new LtopAdjustment.AdjustmentType[2];
                _freeAdjustmentDef = new FreeAdjustDef();
                _preanalysis = false;
                _robust = new double[] { 2.5, 2.5 };
                _iterations = new int[] { 1, 1 };
                _breakOff = new double[] { 20.0, 20.0 };
            }
            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LtopAdjustment</c> der initialisiert wird mit den übergebenen Werten.
            /// </summary>
            /// <param name="adjType">[0] Art der Ausgleichung in der Planimetrie, [1] in der Höhe</param>
            /// <param name="freeAdjDef">Einstellungen für die freie Lagerung</param>
            /// <param name="preanalysis">Präanalyse durchführen oder nicht</param>
            /// <param name="robust">Robuste Koeffizienten [0] Planimetrie, [1] Höhe</param>
            /// <param name="iterations">Iterationen [0] Planimetrie, [1] Höhe</param>
            /// <param name="breakOff">Abbruchgrenzen [0] Planimetrie, [1] Höhe</param>
            public LtopAdjustment(LtopSettings.LtopAdjustment.AdjustmentType[] adjType, LtopSettings.LtopAdjustment.FreeAdjustDef freeAdjDef, bool preanalysis, double[] robust, int[] iterations, double[] breakOff)
            {
                // Arrays and the free-definition object are stored by reference, not copied.
                _adjustmentType = adjType;
                _freeAdjustmentDef = freeAdjDef;
                _preanalysis = preanalysis;
                _robust = robust;
                _iterations = iterations;
                _breakOff = breakOff;
            }

            /// <summary>
            /// Art der Ausgleichung ([0] Planimetrie, [1] Höhe)
            /// </summary>
            internal LtopAdjustment.AdjustmentType[] AdjustType { get { return _adjustmentType; } }
            /// <summary>
            /// Einstellungen für die freie Lagerung
            /// </summary>
            internal FreeAdjustDef FreeAdjustDefinition { get { return _freeAdjustmentDef; } }
            /// <summary>
            /// Präanalyse
            /// </summary>
            internal bool Preanalysis { get { return _preanalysis; } }
            /// <summary>
            /// Robuste Koeffizienten ([0] Planimetrie, [1] Höhe)
            /// </summary>
            internal double[] RobustCoefficient { get { return _robust; } }
            /// <summary>
            /// Iterationen ([0] Planimetrie, [1] Höhe)
            /// </summary>
            internal int[] Iterations { get { return _iterations; } }
            /// <summary>
            /// Abbruchgrenzen ([0] Planimetrie, [1] Höhe)
            /// </summary>
            internal double[] BreakOffLimit { get { return _breakOff; } }

            /// <summary>
            /// Art der Ausgleichung einstellen
            /// </summary>
            internal void SetAdjustType(LtopSettings.LtopAdjustment.AdjustmentType[] value)
            {
                _adjustmentType = value;
            }
            /// <summary>
            /// Einstellungen für die freie Lagerung setzen
            /// </summary>
            internal void SetFreeAdjustDefinition(LtopSettings.LtopAdjustment.FreeAdjustDef value)
            {
                _freeAdjustmentDef = value;
            }
            /// <summary>
            /// Präanalyse einstellen
            /// </summary>
            internal void SetPreanalysis(bool value)
            {
                _preanalysis = value;
            }
            /// <summary>
            /// Robuste Koeffizienten einstellen
            /// </summary>
            internal void SetRobustCoefficient(double[] value)
            {
                _robust = value;
            }
            /// <summary>
            /// Iterationen einstellen
            /// </summary>
            internal void SetIterations(int[] value)
            {
                _iterations = value;
            }
            /// <summary>
            /// Abbruchgrenzen einstellen
            /// </summary>
            internal void SetBreakOffLimit(double[] value)
            {
                _breakOff = value;
            }
            /// <summary>
            /// Gibt eine Kurzversion der Ausgleichungseinstellungen zurück
            /// </summary>
            public override string ToString()
            {
                // Summary text: the adjustment type per dimension comes from numbered resources,
                // kept as is for German and lower-cased for other languages; preanalysis and a
                // robust coefficient above 0 (two decimals) are added only for dimensions that are
                // adjusted.
                CultureInfo ci = new CultureInfo(MainForm.LangId, true);
                string s = MainForm.LangResx.GetString("main_msgSummaryPla", ci) + ": ";
                if (MainForm.LangId.CompareTo("de") == 0) s += MainForm.LangResx.GetString("para_cboAdjTypePla" + ((int)_adjustmentType[0]), ci);
                else s += MainForm.LangResx.GetString("para_cboAdjTypePla" + ((int)_adjustmentType[0]), ci).ToLower();
                if (_adjustmentType[0] != LtopAdjustment.AdjustmentType.None && _preanalysis) s += " (" + MainForm.LangResx.GetString("main_msgSummaryPreanalysis", ci) + ")";
                if (_adjustmentType[0] != LtopAdjustment.AdjustmentType.None && _robust[0] > 0) s += " (" + MainForm.LangResx.GetString("main_msgSummaryRobust", ci) + ": " + _robust[0].ToString("0.00") + ")";
                s += ", " + MainForm.LangResx.GetString("main_msgSummaryAlt", ci) + ": ";
                if (MainForm.LangId.CompareTo("de") == 0) s += MainForm.LangResx.GetString("para_cboAdjTypeAlt" + ((int)_adjustmentType[1]), ci);
                else s += MainForm.LangResx.GetString("para_cboAdjTypeAlt" + ((int)_adjustmentType[1]), ci).ToLower();
                if (_adjustmentType[1] != LtopAdjustment.AdjustmentType.None && _preanalysis) s += " (" + MainForm.LangResx.GetString("main_msgSummaryPreanalysis", ci) + ")";
                if (_adjustmentType[1] != LtopAdjustment.AdjustmentType.None && _robust[1] > 0) s += " (" + MainForm.LangResx.GetString("main_msgSummaryRobust", ci) + ": " + _robust[1].ToString("0.00") + ")";
                return s;
            }

            /// <summary>
            /// Art der Berechnung
            /// </summary>
            public enum AdjustmentType
            {
                /// <summary>
                /// Keine Ausgleichung
                /// </summary>
                None = 0,
                /// <summary>
                /// Prov. Horizontierung/Orientierung
                /// </summary>
                ProvHzOrient = 1,
                /// <summary>
                /// Freie Lagerung
                /// </summary>
                Free = 2,
                /// <summary>
                /// Gegebene Festpunkte
                /// </summary>
                FixedPointsAsObs = 3,
                /// <summary>
                /// Zwangslagerung
                /// </summary>
                Constrained = 4
            }
            /// <summary>
            /// Einstellungen für die freische Lagerung
            /// </summary>
            [Serializable()]
            public class FreeAdjustDef
            {
                /// <summary>
                /// Returned by GenerateSeparateMesForFreeAdjustment of the enclosing class.
                /// </summary>
                private bool _separateMesFile;
                private bool _editParamsAuto;
                private FreeAdjustDef.PlanimetricDefinitionMode _freeDefModePla;
                private FreeAdjustDef.AltimetricDefinitionMode _freeDefModeAlt;
                /// <summary>
                /// Two entries, [0] planimetric and [1] altimetric fixed point; null until set
                /// through the value constructor, so readers that index it need a configured
                /// definition.
                /// </summary>
                private string[] _fixedPointName;
                private string _refAziPointName;
                private string _refAziType;
                private double _refAziValue;

                /// <summary>
                /// Spezialmessdatei für ToleranceAdjust erzeugen
                /// </summary>
                public bool SeparateMesFile { get { return _separateMesFile; } }
                /// <summary>
                /// Fixpunkt- und Azimutdefinition an den aktuellen Output-Änderungen anpassen
                /// </summary>
                internal bool GenerateParamsAutomatically { get { return _editParamsAuto; } }
                /// <summary>
                /// Art der Freilagerung in der Planimetrie
                /// </summary>
                internal FreeAdjustDef.PlanimetricDefinitionMode FreeDefinitionModePlanimetry { get { return _freeDefModePla; } }
                /// <summary>
                /// Art der Freilagerung in der Höhe
                /// </summary>
                internal FreeAdjustDef.AltimetricDefinitionMode FreeDefinitionModeAltimetry { get { return _freeDefModeAlt; } }
                /// <summary>
                /// Fixpunkte bei Freilagerung (list[0] planimetrisch, list[1] altimetrisch)
                /// </summary>
                internal string[] FixedPointName { get { return _fixedPointName; } }
                /// <summary>
                /// Azimutpunkt, oder Punkt mit Skalenangabe bei Freilagerung
                /// </summary>
                internal string RefAziPointName { get { return _refAziPointName; } }
                /// <summary>
                /// Art des Referenzwertes in der Freilagerung
                /// </summary>
                internal string RefAziType { get { return _refAziType; } }
                /// <summary>
                /// Referenzwert bei der freien Lagerung
                /// </summary>
                internal double RefAziValue { get { return _refAziValue; } }

                /// <summary>
                /// Erzeugt eine neue Instanz der Klasse <c>LTOPSettings.LTOPAdjustment.FreeAdjustDef</c>. Die Felder werden mit Standardwerten initilisiert.
                /// </summary>
                public FreeAdjustDef()
                {
                    // Defaults: fixed point plus fictive azimuth in planimetry, fixed point in
                    // altimetry, azimuth type 'AZ' with value 0 and no point names.
                    _separateMesFile = false;
                    _editParamsAuto = false;
                    _freeDefModePla = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi;
                    _freeDefModeAlt = LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt;
                    _fixedPointName = null;
                    _refAziPointName = null;
                    _refAziType = "AZ";
                    _refAziValue = 0;
                }
                /// <summary>
                /// Erzeugt eine neue Instanz der Klasse <c>LTOPSettings.LTOPAdjustment.FreeAdjustDef</c> initialisiert mit Werten
                /// </summary>
                /// <param name="separateMesFile">Erzeugt (<c>true</c>) eine Spezial-Mess-Datei nur mit Messungen für die freie Ausgleichung (eventuell gefolgt von ToleranceAdjust) kreieren oder nicht (<c>false</c>)</param>
                /// <param name="editParamsAuto">Passt (<c>true</c>) die Fixpunktdefiniton an die aktuellen Output-Änderungen an oder nicht (<c>false</c>)</param>
                /// <param name="defModePla">Art der Freilagerung in der Planimetrie</param>
                /// <param name="defModeAlt">Art der Freilagerung in der Höhe</param>
                /// <param name="fixedPoint">[0] Fixpunkt in der Planimetrie, [1] Fixpunkt in der Altimetrie</param>
                /// <param name="aziPt">[0] Richtungsreferenzpunkt oder Skalenpunkt in der Planimetrie, [1] Nicht spezifiziert</param>
                /// <param name="aziType">[0] Richtungsreferenztyp in Planimetrie, [1] Nicht spezifiziert</param>
                /// <param name="aziValue">[0] Richtungsreferenzwert in Planimetrie, [1] Nicht spezifiziert</param>
                public FreeAdjustDef(bool separateMesFile, bool editParamsAuto, LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode defModePla, LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode defModeAlt, string[] fixedPoint, string aziPt, string aziType, double aziValue)
                {
                    _separateMesFile = separateMesFile;
                    _editParamsAuto = editParamsAuto;
                    _freeDefModePla = defModePla;
                    _freeDefModeAlt = defModeAlt;
                    _fixedPointName = fixedPoint;
                    _refAziPointName = aziPt;
                    _refAziType = aziType;
                    _refAziValue = aziValue;
                }

                /// <summary>
                /// Planimetrische Definition der Freilagerung
                /// </summary>
                public enum PlanimetricDefinitionMode
                {
                    /// <summary>
                    /// Fixpunkt und fiktiver Azimut
                    /// </summary>
                    FixedPtAndFictiveAzi = 0,
                    /// <summary>
                    /// Mittelpunkt und Massstab
                    /// </summary>
                    FixedPtsAndScale = 1,
                    /// <summary>
                    /// Manuelle Definition
                    /// </summary>
                    Manual = -1
                }
                /// <summary>
                /// Altimetrische Definition der Freilagerung
                /// </summary>
                public enum AltimetricDefinitionMode
                {
                    /// <summary>
                    /// Fixpunkt
                    /// </summary>
                    FixedPt = 0,
                    /// <summary>
                    /// Manuelle Definition
                    /// </summary>
                    Manual = -1
                }
            }
        }
        /// <summary>
        /// Die Bezugssysteminformationen für LTOP
        /// </summary>
        [Serializable()]
        public class LtopDatum
        {
            private string _coordinatesFile;
            private string _refSysCode;
            private double[] _ellipsoidDef;
            private string _fundPtName;
            private bool _fundPtIsCog;
            private double[] _fundPtCoords;
            /// <summary>
            /// Control point names, [0] planimetric and [1] altimetric; FromDat fills them from the
            /// coordinates file minus the variable points.
            /// </summary>
            private string[][] _fixedPtNames;
            /// <summary>
            /// Variable point names in the same layout, filled by FromDat from the 30 and 35 lines.
            /// </summary>
            private string[][] _variablePtNames;
            /// <summary>
            /// Points loaded by FromDat; no constructor sets it, so it stays null until a file is
            /// read.
            /// </summary>
            private Point[] _ptData;


            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LtopDatum</c>. Die Felder werden mit Standardwerten initilisiert.
            /// </summary>
            public LtopDatum()
            {
                // Defaults: no coordinates file, the code 'Ch', a predefined ellipsoid and fund
                // point, and no point lists, which stay null until set.
                _coordinatesFile = null;
                _refSysCode = "Ch";
                _ellipsoidDef = new double[] { 6377397.155, 0.006674372231 };
                _fundPtName = "NULLBERN";
                _fundPtIsCog = false;
                _fundPtCoords = new double[] { 2600000.0, 1200000.0, 0.0 };
                _fixedPtNames = null;
                _variablePtNames = null;
            }
            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LtopDatum</c> der initialisiert wird mit den übergebenen Werten.
            /// </summary>
            /// <param name="coordFile">Der Pfadname zu der Koordinatendatei</param>
            /// <param name="refSys">Der Code des Referenzsystems</param>
            /// <param name="ellipsoid">[0] Grosse Halbachse des Ellipsoids, [1] Erste numerische Exzentrizität des Ellipsoids</param>
            /// <param name="fundPtName">Der Name des Fundpunktes</param>
            /// <param name="fundPtCog">Bestimmt, ob der Fundpunkt der Schwerpunkt der Koordinatendatei ist</param>
            /// <param name="fundPtCoords">Die Koordinaten des Fundpunktes (falls Feld <c>fundPtCog</c> == <c>false</c>)</param>
            /// <param name="fixedPts">[0] Planimetrische, [1] Altimetrische Fixpunkte</param>
            /// <param name="varPts">[0] Planimetrische, [1] Altimetrische variable Punkte</param>
            public LtopDatum(string coordFile, string refSys, double[] ellipsoid, string fundPtName, bool fundPtCog, double[] fundPtCoords, string[][] fixedPts, string[][] varPts)
            {
                // All values are stored by reference, not copied.
                _coordinatesFile = coordFile;
                _refSysCode = refSys;
                _ellipsoidDef = ellipsoid;
                _fundPtName = fundPtName;
                _fundPtIsCog = fundPtCog;
                _fundPtCoords = fundPtCoords;
                _fixedPtNames = fixedPts;
                _variablePtNames = varPts;
            }

            /// <summary>
            /// Die Datei mit den Koordinaten
            /// </summary>
            public string CoordinatesFilePath { get { return _coordinatesFile; } }
            /// <summary>
            /// Der Code des Referenzsystems (null falls kein Referenzsystem ausgewählt wurde)
            /// </summary>
            public string ReferenceSystemCode { get { return _refSysCode; } }
            /// <summary>
            /// Die Ellipsoideddefinition ([0] Grosse Halbachse des Ellipsoids, [1] Erste numerische Exzentrizität des Ellipsoids)
            /// </summary>
            public double[] EllipsoidDefinition { get { return _ellipsoidDef; } }
            /// <summary>
            /// Der Name des Fundpunktes
            /// </summary>
            internal string FundPointName { get { return _fundPtName; } }
            /// <summary>
            /// Bestimmt, ob der Fundpunkt der Schwerpunkt der Koordinatendatei ist
            /// </summary>
            internal bool FundPointIsCogCoord { get { return _fundPtIsCog; } }
            /// <summary>
            /// Die Koordinaten des Fundpunktes
            /// </summary>
            public double[] FundPointCoordinates { get { return _fundPtCoords; } }
            /// <summary>
            /// Die Kontrollpunkte ([0] Planimetrische, [1] Altimetrische)
            /// </summary>
            public string[][] ControlPointsNames { get { return _fixedPtNames; } }
            /// <summary>
            /// Die variablen Punkte ([0] Planimetrische, [1] Altimetrische)
            /// </summary>
            public string[][] VariablePointsNames { get { return _variablePtNames; } }
            /// <summary>
            /// Die geladenen Punkte
            /// </summary>
            public Point[] PointsData { get { return _ptData; } }


            /// <summary>
            /// Die Datei mit den Koordinaten setzen
            /// </summary>
            public void SetCoordinatesFilePath(string value)
            {
                _coordinatesFile = value;
            }
            /// <summary>
            /// Den Code des Referenzsystems einstellen
            /// </summary>
            internal void SetReferenceSystemCode(string value)
            {
                _refSysCode = value;
            }
            /// <summary>
            /// Die Ellipsoideddefinition einstellen ([0] Grosse Halbachse des Ellipsoids, [1] Erste numerische Exzentrizität des Ellipsoids)
            /// </summary>
            internal void SetEllipsoidDefinition(double[] value)
            {
                _ellipsoidDef = value;
            }
            /// <summary>
            /// Den Namen des Fundpunktes einstellen
            /// </summary>
            internal void SetFundPointName(string value)
            {
                _fundPtName = value;
            }
            /// <summary>
            /// Wählen, ob der Fundpunkt der Schwerpunkt der Koordinatendatei ist
            /// </summary>
            internal void SetFundPointIsCogCoord(bool value)
            {
                _fundPtIsCog = value;
            }
            /// <summary>
            /// Die Koordinaten des Fundpunktes einstellen
            /// </summary>
            internal void SetFundPointCoordinates(double[] value)
            {
                _fundPtCoords = value;
            }
            /// <summary>
            /// Die Kontrollpunkte einstellen ([0] Planimetrische, [1] Altimetrische)
            /// </summary>
            internal void SetControlPointsNames(string[][] value)
            {
                _fixedPtNames = value;
            }
            /// <summary>
            /// Die variablen Punkte einstellen ([0] Planimetrische, [1] Altimetrische)
            /// </summary>
            internal void SetVariablePointsNames(string[][] value)
            {
                _variablePtNames = value;
            }
            /// <summary>
            /// Setzt die geladenen Punkte
            /// </summary>
            internal void SetPointsData(Point[] value)
            {
                _ptData = value;
            }
            /// <summary>
            /// Gibt eine Kurzversion der LtopSettings.LtopDatum zurück
            /// </summary>
            public override string ToString()
            {
                CultureInfo ci = new CultureInfo(MainForm.LangId, true);
                // The summary shows only the reference system code; a null code leaves the text
                // after ': ' empty.
                return MainForm.LangResx.GetString("main_msgSummaryProj", ci) + ": " + ReferenceSystemCode;
            }
        }
        /// <summary>
        /// Die Parameter des funktionalen Modell für LTOP
        /// </summary>
        [Serializable()]
        public class LtopFunctional
        {
            private bool _aziReduction;
            private bool _considerVertDevGeoid;
            private DistRedMode _distRedMode;
            /// <summary>
            /// GNSS session rows, null by default; CompareTo, ToDetailedString and ToDat treat null
            /// as no sessions.
            /// </summary>
            private GnssSessionParameters[] _gnssParameters;

            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LTOPFunctional</c>. Die Felder werden mit Standardwerten initilisiert.
            /// </summary>
            public LtopFunctional()
            {
                // Defaults: no azimuth reduction, no geoid data, distances reduced with vertical
                // angles, no sessions.
                _aziReduction = false;
                _considerVertDevGeoid = false;
                _distRedMode = LtopSettings.LtopFunctional.DistRedMode.VerticalAngles;
                _gnssParameters = null;
            }
            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LTOPSettings.LTOPFunctional</c> der initialisiert wird mit den übergebenen Werten.
            /// </summary>
            /// <param name="aziRed">Azimutreduzierung (<c>true</c>) oder nicht (<c>false</c>)</param>
            /// <param name="considerVertDevGeoid">Berücksichtige (<c>true</c>) oder nicht (<c>false</c>) vertikale Lotabweichung/Geoidhöhe</param>
            /// <param name="distRed">Art der Streckenreduktion</param>
            /// <param name="gnssParameters">Die GNSS-Parameter für die Session</param>
            public LtopFunctional(bool aziRed, bool considerVertDevGeoid, LtopSettings.LtopFunctional.DistRedMode distRed, LtopSettings.LtopFunctional.GnssSessionParameters[] gnssParameters)
            {
                _aziReduction = aziRed;
                _considerVertDevGeoid = considerVertDevGeoid;
                _distRedMode = distRed;
                _gnssParameters = gnssParameters;
            }

            /// <summary>
            /// Azimutreduktion verwenden
            /// </summary>
            internal bool AzimuthReduction { get { return _aziReduction; } }
            /// <summary>
            /// Vertikale Lotablenkungen und Geoidhöhen berücksichtigen
            /// </summary>
            public bool ConsiderVerDevGeoidQuotes { get { return _considerVertDevGeoid; } }
            /// <summary>
            /// Art der Streckenreduktion
            /// </summary>
            internal LtopFunctional.DistRedMode DistanceReductionMode { get { return _distRedMode; } }
            /// <summary>
            /// Die verwendeten GNSS-Parameter
            /// </summary>
            public LtopFunctional.GnssSessionParameters[] GnssSessionParam { get { return _gnssParameters; } }

            /// <summary>
            /// AZ-Reduktion setzen
            /// </summary>
            /// <param name="value">AZ-Reduktion verwenden</param>
            internal void SetAzimuthReduction(bool value)
            {
                _aziReduction = value;
            }
            /// <summary>
            /// VLA und Geoidhöhe berücksichtigen einstellen
            /// </summary>
            /// <param name="value">VLA und Geoidhöhe berücksichtigen</param>
            internal void SetConsiderVerDevGeoidQuotes(bool value)
            {
                _considerVertDevGeoid = value;
            }
            /// <summary>
            /// Art der Streckenreduktion setzen
            /// </summary>
            /// <param name="value">Art der Streckenreduktion</param>
            internal void SetDistanceReductionMode(LtopSettings.LtopFunctional.DistRedMode value)
            {
                _distRedMode = value;
            }
            /// <summary>
            /// GNSS-Parameter setzen
            /// </summary>
            /// <param name="value">GNSS-Parameter</param>
            internal void SetGnssSessionParam(LtopSettings.LtopFunctional.GnssSessionParameters[] value)
            {
                _gnssParameters = value;
            }
            /// <summary>
            /// Gibt eine Kurzversion zurück
            /// </summary>
            public override string ToString()
            {
                // Returns an empty string; the report text comes from
                // LtopSettings.ToDetailedString.
                return "";
            }

            /// <summary>
            /// Art der Streckenreduktion
            /// </summary>
            public enum DistRedMode
            {
                /// <summary>
                /// Verwende Zenitalwinkel
                /// </summary>
                VerticalAngles = 0,
                /// <summary>
                /// Verwende Höhen only
                /// </summary>
                HeightsOnly = 1
            }

            /// <summary>
            /// Einstellungen für GNSS-Session
            /// </summary>
            [Serializable()]
            public class GnssSessionParameters
            {
                /// <summary>
                /// All values are kept as strings exactly as they appear in the 06GPS columns, so
                /// blank values stay blank and nothing is parsed.
                /// </summary>
                private string _name;
                private string _translationE;
                private string _translationN;
                private string _translationH;
                private string _rotationE;
                private string _rotationN;
                private string _rotationH;
                private string _scaleEN;
                private string _scaleH;
                private string _comment;

                /// <summary>
                /// Der Name der Session
                /// </summary>
                public string Name { get { return _name; } }
                /// <summary>
                /// Die Übertragung in Ost-Richtung
                /// </summary>
                public string TranslationE { get { return _translationE; } }
                /// <summary>
                /// Die Übertragung in Nord-Richtung
                /// </summary>
                public string TranslationN { get { return _translationN; } }
                /// <summary>
                /// Die Übertragung der Höhe
                /// </summary>
                public string TranslationH { get { return _translationH; } }
                /// <summary>
                /// Die Rotation des Systems in Ost-Richtung
                /// </summary>
                public string RotationE { get { return _rotationE; } }
                /// <summary>
                /// Die Rotation des Systems in Nord-Richtung
                /// </summary>
                public string RotationN { get { return _rotationN; } }
                /// <summary>
                /// Die Rotation der Höhe
                /// </summary>
                public string RotationH { get { return _rotationH; } }
                /// <summary>
                /// Die Veränderung im Massstab in Planimetrie
                /// </summary>
                public string ScaleEN { get { return _scaleEN; } }
                /// <summary>
                /// Die Veränderung im Massstab in Höhe
                /// </summary>
                public string ScaleH { get { return _scaleH; } }
                /// <summary>
                /// Der Kommentar
                /// </summary>
                public string Comment { get { return _comment; } }

                /// <summary>
                /// Erzeugt eine neue Instanz der Klasse <c>LTOPSettings.LTOPFunctional.GnssSessionParameters</c>
                /// </summary>
                /// <param name="name">Der Name der Session</param>
                /// <param name="transE">Die Übertragung in Ost-Richtung</param>
                /// <param name="transN">Die Übertragung in Nord-Richtung</param>
                /// <param name="transH">Die Übertragung der Höhe</param>
                /// <param name="rotE">Die Rotation des Systems in Ost-Richtung</param>
                /// <param name="rotN">Die Rotation des Systems in Nord-Richtung</param>
                /// <param name="rotH">Die Rotation der Höhe</param>
                /// <param name="scaleEN">Die Veränderung im Massstab in Planimetrie</param>
                /// <param name="scaleH">Die Veränderung im Massstab in Höhe</param>
                /// <param name="comment">Der Kommentar</param>
                public GnssSessionParameters(string name,
                                             string transE, string transN, string transH,
                                             string rotE, string rotN, string rotH,
                                             string scaleEN, string scaleH,
                                             string comment)
                {
                    // The parameter order (translations E, N, H, rotations E, N, H, scales)
                    // differs from the DAT column order, and FromDat maps the columns to it
                    // accordingly.
                    _name = name;
                    _translationE = transE;
                    _translationN = transN;
                    _translationH = transH;
                    _rotationE = rotE;
                    _rotationN = rotN;
                    _rotationH = rotH;
                    _scaleEN = scaleEN;
                    _scaleH = scaleH;
                    _comment = comment;
                }
            }
        }
        /// <summary>
        /// Die Parameter des stochastischen Modell für LTOP
        /// </summary>
        [Serializable()]
        public class LtopStochastic
        {
            /// <summary>
            /// Always true, so the group-parameter constructors keep ids and codes as given instead
            /// of upper-casing them, and lookups by id are case-sensitive.
            /// </summary>
            private static bool GroupIdIsCaseSensitive
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Units as in the property docs: directions and azimuths in cc, centering in mm.
            /// </summary>
            private double _stdDevDir;
            private double _stdDevAzi;
            private double _stdDevCenter;
            private double[] _stdDevDist;
            private string _stdDevDistInstr;
            private double[] _stdDevGnss;
            private double[] _stdDevCoord;
            private double _stdDevVert;
            private double _stdDevDistAcc;
            private double _stdDevDistInacc;
            private double _stdDevHiHsAcc;
            private double _stdDevHiHsInacc;
            private double _stdDevLevelling;
            private LtopStochastic.ReciprocalHeightDiffMode _reciprocalHeightDiffHandling;
            private double _reciprocalFactor;
            private double _refracConst;
            private double _stdDevRefrac;
            /// <summary>
            /// Groups live in lists; the public array properties return a new copy on each access,
            /// so changing a returned array does not reach the model. The Set methods below add or
            /// update entries.
            /// </summary>
            private List<LtopStochastic.DirectionGroupsParameters> _groupsDir;
            private List<LtopStochastic.AzimuthsGroupsParameters> _groupsAzi;
            private List<LtopStochastic.DistancesGroupsParameters> _groupsDist;
            private List<LtopStochastic.ConstantOrScale> _fixedAddConst;
            private List<LtopStochastic.ConstantOrScale> _fixedScaleCorr;

            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LTOPStochastic</c>. Die Felder werden mit Standardwerten initilisiert.
            /// </summary>
            public LtopStochastic()
            {
                // Defaults for every standard deviation and model value; the group and constant
                // lists start empty.
                _stdDevDir = 7;
                _stdDevAzi = 2;
                _stdDevCenter = 3;
                _stdDevDist = new double[] { 5.0, 5.0, 0.0 };
                _stdDevDistInstr = "EDM";
                _stdDevGnss = new double[] { 5.0, 10.0 };
                _stdDevCoord = new double[] { 30.0, 30.0 };
                _stdDevVert = 10.0;
                _stdDevDistAcc = 14;
                _stdDevDistInacc = 28;
                _stdDevHiHsAcc = 3.2;
                _stdDevHiHsInacc = 10.0;
                _stdDevLevelling = 0;
                _reciprocalHeightDiffHandling = LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Individual;
                _reciprocalFactor = 1.732;
                _refracConst = 0.13;
                _stdDevRefrac = 0.06;
                _groupsDir = new List<LtopStochastic.DirectionGroupsParameters>();
                _groupsAzi = new List<LtopStochastic.AzimuthsGroupsParameters>();
                _groupsDist = new List<LtopStochastic.DistancesGroupsParameters>();
                _fixedAddConst = new List<LtopStochastic.ConstantOrScale>();
                _fixedScaleCorr = new List<LtopStochastic.ConstantOrScale>();
            }
            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LTOPStochastic</c> der initialisiert wird mit den übergebenen Werten.
            /// </summary>
            /// <param name="stdDevDir">Standardabweichung on Richtung [cc]</param>
            /// <param name="stdDevAzi">Standardabweichung on Azimut [cc]</param>
            /// <param name="stdDevCenter">Standardabweichung on Zentrierung [mm]</param>
            /// <param name="stdDevDist">Standardabweichungen Distanzen [0] mm, [1] mm/km, [2] mm/km²</param>
            /// <param name="stdDevInstr">Gerätetyp</param>
            /// <param name="stdDevGnss">Standardabweichungen GNSS-Messungen [0] E/N [mm], [1] H [mm]</param>
            /// <param name="stdDevCoord">Standardabweichungen Fix-/Momentanpunkte als Beobachtung [0] E/N [mm], [1] H [mm]</param>
            /// <param name="stdDevVert">Standardabweichung der Vertikalwinkel [cc]</param>
            /// <param name="stdDevDistAcc">Standardabweichung der zugänglichen Höhendistanzen [mm]</param>
            /// <param name="stdDevDistInacc">Standardabweichung der unzugänglichen Höhendistanzen [mm]</param>
            /// <param name="stdDevHiHsAcc">Standardabweichung der Differenzen IH-SH zu zugänglichen Punkten [mm]</param>
            /// <param name="stdDevHiHsInacc">Standardabweichung der Differenzen IH-SH zu unzugänglichen Punkten [mm]</param>
            /// <param name="stdDevLevelling">Standardabweichung der nivellierten Höhendifferenzen [mm]</param>
            /// <param name="_recHeightDiffHandling">Zu berücksichtigende Höhendifferenzen</param>
            /// <param name="recFact">Multiplikationsfaktor der unilateral im Netz einmalig vorhandenen HD</param>
            /// <param name="refCst">Refraktionskonstante k</param>
            /// <param name="stdDevRef">Standardabweichung aufgrund der Refraktion [mm/km]</param>
            /// <param name="dirGroups">Richtungsgruppen</param>
            /// <param name="aziGroups">Azimutgruppen</param>
            /// <param name="distGroups">Distanzgruppen</param>
            /// <param name="fixedAdd">Additionskonstanten</param>
            /// <param name="fixedScale">Massstabskorrektionen</param>
            public LtopStochastic(double stdDevDir, double stdDevAzi, double stdDevCenter, double[] stdDevDist, string stdDevInstr, double[] stdDevGnss, double[] stdDevCoord, double stdDevVert, double stdDevDistAcc, double stdDevDistInacc, double stdDevHiHsAcc, double stdDevHiHsInacc, double stdDevLevelling, LtopSettings.LtopStochastic.ReciprocalHeightDiffMode _recHeightDiffHandling, double recFact, double refCst, double stdDevRef, LtopSettings.LtopStochastic.DirectionGroupsParameters[] dirGroups, LtopSettings.LtopStochastic.AzimuthsGroupsParameters[] aziGroups, LtopSettings.LtopStochastic.DistancesGroupsParameters[] distGroups, LtopSettings.LtopStochastic.ConstantOrScale[] fixedAdd, LtopSettings.LtopStochastic.ConstantOrScale[] fixedScale)
            {
                _stdDevDir = stdDevDir;
                _stdDevAzi = stdDevAzi;
                _stdDevCenter = stdDevCenter;
                _stdDevDist = stdDevDist;
                _stdDevDistInstr = stdDevInstr;
                _stdDevGnss = stdDevGnss;
                _stdDevCoord = stdDevCoord;
                _stdDevVert = stdDevVert;
                _stdDevDistAcc = stdDevDistAcc;
                _stdDevDistInacc = stdDevDistInacc;
                _stdDevHiHsAcc = stdDevHiHsAcc;
                _stdDevHiHsInacc = stdDevHiHsInacc;
                _stdDevLevelling = stdDevLevelling;
                _reciprocalHeightDiffHandling = _recHeightDiffHandling;
                _reciprocalFactor = recFact;
                _refracConst = refCst;
                _stdDevRefrac = stdDevRef;
                // Each passed array is copied into a new list; a null array makes the List
                // constructor throw.
                _groupsDir = new List<LtopStochastic.DirectionGroupsParameters>(dirGroups);
                _groupsAzi = new List<LtopStochastic.AzimuthsGroupsParameters>(aziGroups);
                _groupsDist = new List<LtopStochastic.DistancesGroupsParameters>(distGroups);
                _fixedAddConst = new List<LtopStochastic.ConstantOrScale>(fixedAdd);
                _fixedScaleCorr = new List<LtopStochastic.ConstantOrScale>(fixedScale);
            }

            /// <summary>
            /// Standardabweichung on Richtung [cc]
            /// </summary>
            internal double StdDevDirections { get { return _stdDevDir; } }
            /// <summary>
            /// Standardabweichung on Azimut [cc]
            /// </summary>
            internal double StdDevAzimuths { get { return _stdDevAzi; } }
            /// <summary>
            /// Standardabweichung on Zentrierung [mm]
            /// </summary>
            internal double StdDevCentering { get { return _stdDevCenter; } }
            /// <summary>
            /// Standardabweichungen Distanzen [0] mm, [1] mm/km, [2] mm/km²
            /// </summary>
            internal double[] StdDevDistances { get { return _stdDevDist; } }
            /// <summary>
            /// Gerätetyp für die Distanzmessung
            /// </summary>
            internal string StdDevDistancesInstrument { get { return _stdDevDistInstr; } }
            /// <summary>
            /// Standardabweichungen GNSS-Messungen [0] E/N [mm], [1] H [mm]
            /// </summary>
            internal double[] StdDevGnssCoordinates { get { return _stdDevGnss; } }
            /// <summary>
            /// Standardabweichungen Fix-/Momentanpunkte als Beobachtung [0] E/N [mm], [1] H [mm]
            /// </summary>
            internal double[] StdDevPointsCoordinates { get { return _stdDevCoord; } }
            /// <summary>
            /// Standardabweichung der Vertikalwinkel [cc]
            /// </summary>
            internal double StdDevVerticalAngles { get { return _stdDevVert; } }
            /// <summary>
            /// Standardabweichung der zugänglichen Höhendistanzen [mm]
            /// </summary>
            internal double StdDevDistancesAccessiblePts { get { return _stdDevDistAcc; } }
            /// <summary>
            /// Standardabweichung der unzugänglichen Höhendistanzen [mm]
            /// </summary>
            internal double StdDevDistancesInaccessiblePts { get { return _stdDevDistInacc; } }
            /// <summary>
            /// Standardabweichung der Differenzen IH-SH zu zugänglichen Punkten [mm]
            /// </summary>
            internal double StdDevHiHsDiffAccessiblePts { get { return _stdDevHiHsAcc; } }
            /// <summary>
            /// Standardabweichung der Differenzen IH-SH zu unzugänglichen Punkten [mm]
            /// </summary>
            internal double StdDevHiHsDiffInaccessiblePts { get { return _stdDevHiHsInacc; } }
            /// <summary>
            /// Standardabweichung der nivellierten Höhendifferenzen [mm]
            /// </summary>
            internal double StdDevHeightDiffLevelling { get { return _stdDevLevelling; } }
            /// <summary>
            /// Zu berücksichtigende Höhendifferenzen
            /// </summary>
            internal LtopStochastic.ReciprocalHeightDiffMode ReciprocalHeightDifferencesHandling { get { return _reciprocalHeightDiffHandling; } }
            /// <summary>
            /// Multiplikationsfaktor der unilateral im Netz einmalig vorhandenen HD
            /// </summary>
            internal double NonReciprocalMultFactor { get { return _reciprocalFactor; } }
            /// <summary>
            /// Refraktionskonstante k
            /// </summary>
            internal double RefractionCoefficient { get { return _refracConst; } }
            /// <summary>
            /// Standardabweichung aufgrund der Refraktion [mm/km]
            /// </summary>
            internal double StdDevRefraction { get { return _stdDevRefrac; } }
            /// <summary>
            /// Richtungsgruppen
            /// </summary>
            public LtopStochastic.DirectionGroupsParameters[] GroupsDirectionsArray { get { return _groupsDir.ToArray(); } }
            /// <summary>
            /// Azimutgruppen
            /// </summary>
            public LtopStochastic.AzimuthsGroupsParameters[] GroupsAzimuthsArray { get { return _groupsAzi.ToArray(); } }
            /// <summary>
            /// Distanzgruppen
            /// </summary>
            public LtopStochastic.DistancesGroupsParameters[] GroupsDistancesArray { get { return _groupsDist.ToArray(); } }
            /// <summary>
            /// Additionskonstanten
            /// </summary>
            internal LtopStochastic.ConstantOrScale[] FixedAdditionConstantsArray { get { return _fixedAddConst.ToArray(); } }
            /// <summary>
            /// Massstabskorrektionen
            /// </summary>
            internal LtopStochastic.ConstantOrScale[] FixedScaleCorrectionsArray { get { return _fixedScaleCorr.ToArray(); } }

            /// <summary>
            /// Standardabweichung on Richtung [cc]
            /// </summary>
            internal void SetStdDevDirections(double value)
            {
                _stdDevDir = value;
            }
            /// <summary>
            /// Standardabweichung on Azimut [cc]
            /// </summary>
            internal void SetStdDevAzimuths(double value)
            {
                _stdDevAzi = value;
            }
            /// <summary>
            /// Standardabweichung on Zentrierung [mm]
            /// </summary>
            internal void SetStdDevCentering(double value)
            {
                _stdDevCenter = value;
            }
            /// <summary>
            /// Standardabweichungen Distanzen [0] mm, [1] mm/km, [2] mm/km²
            /// </summary>
            internal void SetStdDevDistances(double[] value)
            {
                _stdDevDist = value;
            }
            /// <summary>
            /// Gerätetyp
            /// </summary>
            internal void SetStdDevDistancesInstrument(string value)
            {
                _stdDevDistInstr = value;
            }
            /// <summary>
            /// Standardabweichungen GNSS-Messungen [0] E/N [mm], [1] H [mm]
            /// </summary>
            internal void SetStdDevGnssCoordinates(double[] value)
            {
                _stdDevGnss = value;
            }
            /// <summary>
            /// Standardabweichungen Fix-/Momentanpunkte als Beobachtung [0] E/N [mm], [1] H [mm]
            /// </summary>
            internal void SetStdDevPointsCoordinates(double[] value)
            {
                _stdDevCoord = value;
            }
            /// <summary>
            /// Standardabweichung der Vertikalwinkel [cc]
            /// </summary>
            internal void SetStdDevVerticalAngles(double value)
            {
                _stdDevVert = value;
            }
            /// <summary>
            /// Standardabweichung der zugänglichen Höhendistanzen [mm]
            /// </summary>
            internal void SetStdDevDistancesAccessiblePts(double value)
            {
                _stdDevDistAcc = value;
            }
            /// <summary>
            /// Standardabweichung der unzugänglichen Höhendistanzen [mm]
            /// </summary>
            internal void SetStdDevDistancesInaccessiblePts(double value)
            {
                _stdDevDistInacc = value;
            }
            /// <summary>
            /// Standardabweichung der Differenzen IH-SH zu zugänglichen Punkten [mm]
            /// </summary>
            internal void SetStdDevHiHsDiffAccessiblePts(double value)
            {
                _stdDevHiHsAcc = value;
            }
            /// <summary>
            /// Standardabweichung der Differenzen IH-SH zu unzugänglichen Punkten [mm]
            /// </summary>
            internal void SetStdDevHiHsDiffInaccessiblePts(double value)
            {
                _stdDevHiHsInacc = value;
            }
            /// <summary>
            /// Standardabweichung der nivellierten Höhendifferenzen [mm]
            /// </summary>
            internal void SetStdDevHeightDiffLevelling(double value)
            {
                _stdDevLevelling = value;
            }
            /// <summary>
            /// Zu berücksichtigende Höhendifferenzen
            /// </summary>
            internal void SetReciprocalHeightDifferencesHandling(LtopSettings.LtopStochastic.ReciprocalHeightDiffMode value)
            {
                _reciprocalHeightDiffHandling = value;
            }
            /// <summary>
            /// Multiplikationsfaktor der unilateral im Netz einmalig vorhandenen HD
            /// </summary>
            internal void SetNonReciprocalMultFactor(double value)
            {
                _reciprocalFactor = value;
            }
            /// <summary>
            /// Refraktionskonstante k
            /// </summary>
            internal void SetRefractionCoefficient(double value)
            {
                _refracConst = value;
            }
            /// <summary>
            /// Standardabweichung aufgrund der Refraktion [mm/km]
            /// </summary>
            internal void SetStdDevRefraction(double value)
            {
                _stdDevRefrac = value;
            }
            /// <summary>
            /// Richtungsgruppen
            /// </summary>
            internal void SetGroupDirections(LtopStochastic.DirectionGroupsParameters value)
            {
                // Update-or-add by GroupId with ordinal string equality. The groups are structs,
                // so the list element is copied, changed and stored back; changing the copy alone
                // would leave the list untouched.
                int index = _groupsDir.FindIndex(g => g.GroupId == value.GroupId);
                if (index > -1)
                {
                    LtopStochastic.DirectionGroupsParameters group = _groupsDir[index];
                    group.SetInstrumentName(value.InstrumentName);
                    group.SetStdDev(value.StdDev);
                    _groupsDir[index] = group;
                }
                else
                {
                    _groupsDir.Add(value);
                }
            }
            /// <summary>
            /// Azimutgruppen
            /// </summary>
            internal void SetGroupAzimuths(LtopStochastic.AzimuthsGroupsParameters value)
            {
                // Same update-or-add scheme for azimuth groups; the unknown code and standard
                // deviation are replaced.
                int index = _groupsAzi.FindIndex(g => g.GroupId == value.GroupId);
                if (index > -1)
                {
                    LtopStochastic.AzimuthsGroupsParameters group = _groupsAzi[index];
                    group.SetUnknown(value.Unknown);
                    group.SetStdDev(value.StdDev);
                    _groupsAzi[index] = group;
                }
                else
                {
                    _groupsAzi.Add(value);
                }
            }
            /// <summary>
            /// Distanzgruppen
            /// </summary>
            internal void SetGroupDistances(LtopStochastic.DistancesGroupsParameters value)
            {
                // Same scheme; an existing distance group takes all six values of the new entry.
                int index = _groupsDist.FindIndex(g => g.GroupId == value.GroupId);
                if (index > -1)
                {
                    LtopStochastic.DistancesGroupsParameters group = _groupsDist[index];
                    group.SetInstrumentName(value.InstrumentName);
                    group.SetAddConst(value.AddConst);
                    group.SetScaleCorr(value.ScaleCorr);
                    group.SetA(value.A);
                    group.SetB(value.B);
                    group.SetC(value.C);
                    _groupsDist[index] = group;
                }
                else
                {
                    _groupsDist.Add(value);
                }
            }
            /// <summary>
            /// Additionskonstanten
            /// </summary>
            internal void SetFixedAdditionConstant(LtopStochastic.ConstantOrScale value)
            {
                // Same scheme for addition constants; value type and value are replaced.
                int index = _fixedAddConst.FindIndex(g => g.GroupId == value.GroupId);
                if (index > -1)
                {
                    LtopStochastic.ConstantOrScale constant = _fixedAddConst[index];
                    constant.SetValueType(value.ValueType);
                    constant.SetValue(value.Value);
                    _fixedAddConst[index] = constant;
                }
                else
                {
                    _fixedAddConst.Add(value);
                }
            }
            /// <summary>
            /// Massstabskorrektionen
            /// </summary>
            internal void SetFixedScaleCorrection(LtopStochastic.ConstantOrScale value)
            {
                // Same scheme for scale corrections.
                int index = _fixedScaleCorr.FindIndex(g => g.GroupId == value.GroupId);
                if (index > -1)
                {
                    LtopStochastic.ConstantOrScale scale = _fixedScaleCorr[index];
                    scale.SetValueType(value.ValueType);
                    scale.SetValue(value.Value);
                    _fixedScaleCorr[index] = scale;
                }
                else
                {
                    _fixedScaleCorr.Add(value);
                }
            }

            /// <summary>
            /// Gibt die Richtungsgruppenparamter mit Gruppen-ID <c>groupId</c> zurück (bzw. <c>null</c> bei leerer Gruppen-ID).
            /// </summary>
            /// <param name="groupId">Gruppen-ID</param>
            public object GetDirectionGroupById(string groupId)
            {
                // Returns the first group with exactly this id, boxed as object, or null for an
                // empty id. An id with no matching group makes l[0] throw
                // IndexOutOfRangeException, and a null id throws on Length.
                LtopSettings.LtopStochastic.DirectionGroupsParameters[] l = _groupsDir.Where(g => g.GroupId == groupId).ToArray();
                if (groupId.Length == 0) return null;
                else return l[0];
            }
            /// <summary>
            /// Gibt die Azimutgruppenparamter mit Gruppen-ID <c>groupId</c> zurück (bzw. <c>null</c> bei leerer Gruppen-ID).
            /// </summary>
            /// <param name="groupId">Gruppen-ID</param>
            public object GetAzimuthGroupById(string groupId)
            {
                // Same lookup for azimuth groups, also returning null when the list is null.
                if (_groupsAzi == null) return null;
                LtopSettings.LtopStochastic.AzimuthsGroupsParameters[] l = _groupsAzi.Where(g => g.GroupId == groupId).ToArray();
                if (groupId.Length == 0) return null;
                else return l[0];
            }
            /// <summary>
            /// Gibt die Distanzgruppenparamter mit Gruppen-ID <c>groupId</c> zurück (bzw. <c>null</c> bei leerer Gruppen-ID).
            /// </summary>
            /// <param name="groupId">Gruppen-ID</param>
            public object GetDistanceGroupById(string groupId)
            {
                // Same lookup for distance groups.
                if (_groupsDist == null) return null;
                LtopSettings.LtopStochastic.DistancesGroupsParameters[] l = _groupsDist.Where(g => g.GroupId == groupId).ToArray();
                if (groupId.Length == 0) return null;
                else return l[0];
            }
            /// <summary>
            /// Gibt die Additionskonstantenparamter mit Gruppen-ID <c>groupId</c> zurück (bzw. <c>null</c> bei leerer Gruppen-ID).
            /// </summary>
            /// <param name="groupId">Gruppen-ID</param>
            public object GetAddConstGroupById(string groupId)
            {
                // Same lookup for addition constants.
                if (_fixedAddConst == null) return null;
                LtopStochastic.ConstantOrScale[] l = _fixedAddConst.Where(g => g.GroupId == groupId).ToArray();
                if (groupId.Length == 0) return null;
                else return l[0];
            }
            /// <summary>
            /// Gibt die Massstabskorrektionsparamter mit Gruppen-ID <c>groupId</c> zurück (bzw. <c>null</c> bei leerer Gruppen-ID).
            /// </summary>
            /// <param name="groupId">Gruppen-ID</param>
            public object GetScaleCorrGroupById(string groupId)
            {
                // Same lookup for scale corrections.
                if (_fixedScaleCorr == null) return null;
                LtopStochastic.ConstantOrScale[] l = _fixedScaleCorr.Where(g => g.GroupId == groupId).ToArray();
                if (groupId.Length == 0) return null;
                else return l[0];
            }
            /// <summary>
            /// Gibt eine Kurzversion zurück
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Die Art für die zu berücksichtigenden Höhendifferenzen
            /// </summary>
            public enum ReciprocalHeightDiffMode
            {
                /// <summary>
                /// hinundhr averaged
                /// </summary>
                Averaged = 0,
                /// <summary>
                /// hinundhr unilateral
                /// </summary>
                Unilateral = 1,
                /// <summary>
                /// hinundhr individual
                /// </summary>
                Individual = 2
            }
            /// <summary>
            /// Richtungsgruppenparameter
            /// </summary>
            [Serializable()]
            public struct DirectionGroupsParameters
            {
                /// <summary>
                /// Value type: each copy of a group is independent, which is why the Set methods of
                /// LtopStochastic write the changed copy back into the list.
                /// </summary>
                private string _groupId;
                private string _instrumentName;
                private double _stdDev;

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                public string GroupId { get { return _groupId; } }
                /// <summary>
                /// Der Gerätetyp
                /// </summary>
                internal string InstrumentName { get { return _instrumentName; } }
                /// <summary>
                /// Standardabweichung
                /// </summary>
                public double StdDev { get { return _stdDev; } set { _stdDev = value; } }

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                internal void SetGroupId(string value)
                {
                    _groupId = value;
                }
                /// <summary>
                /// Der Gerätetyp
                /// </summary>
                internal void SetInstrumentName(string value)
                {
                    _instrumentName = value;
                }
                /// <summary>
                /// Standardabweichung
                /// </summary>
                internal void SetStdDev(double value)
                {
                    _stdDev = value;
                }

                /// <summary>
                /// Erzeugt eine neue Instanz der Struktur <c>LTOPSettings.LTOPStochastic.DirectionGroupsParameters</c>
                /// </summary>
                /// <param name="groupId">ID der Gruppe</param>
                /// <param name="instrName">Gerätetyp</param>
                /// <param name="stdDev">Standardabweichung</param>
                public DirectionGroupsParameters(string groupId, string instrName, double stdDev)
                {
                    // The id is stored as given, because GroupIdIsCaseSensitive is true.
                    _groupId = LtopStochastic.GroupIdIsCaseSensitive ? groupId : groupId.ToUpper();
                    _instrumentName = instrName;
                    _stdDev = stdDev;
                }
            }
            /// <summary>
            /// Azimutgruppenparameter
            /// </summary>
            [Serializable()]
            public struct AzimuthsGroupsParameters
            {
                private string _groupId;
                /// <summary>
                /// Unknown-parameter code, one character in a 06AZI line.
                /// </summary>
                private string _unknown;
                private double _stdDev;

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                public string GroupId { get { return _groupId; } }
                /// <summary>
                /// Der unbekannte Parameter AZ, SX
                /// </summary>
                internal string Unknown { get { return _unknown; } set { _unknown = value; } }
                /// <summary>
                /// Standardabweichung
                /// </summary>
                public double StdDev { get { return _stdDev; } set { _stdDev = value; } }

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                internal void SetGroupId(string value)
                {
                    _groupId = value;
                }
                /// <summary>
                /// Der unbekannte Parameter AZ, SX
                /// </summary>
                internal void SetUnknown(string value)
                {
                    _unknown = value;
                }
                /// <summary>
                /// Standardabweichung
                /// </summary>
                internal void SetStdDev(double value)
                {
                    _stdDev = value;
                }

                /// <summary>
                /// Erzeugt eine neue Instanz der Struktur <c>LTOPSettings.LTOPStochastic.AzimuthsGroupsParameters</c>
                /// </summary>
                /// <param name="groupId">ID der Gruppe</param>
                /// <param name="unknown">Der unbekannte Parameter AZ, SX</param>
                /// <param name="stdDev">Standardabweichung</param>
                public AzimuthsGroupsParameters(string groupId, string unknown, double stdDev)
                {
                    _groupId = LtopStochastic.GroupIdIsCaseSensitive ? groupId : groupId.ToUpper();
                    // The unknown code follows the same case rule as the id.
                    _unknown = LtopStochastic.GroupIdIsCaseSensitive ? unknown : unknown.ToUpper();
                    _stdDev = stdDev;
                }
            }
            /// <summary>
            /// Distanzgruppenparameter
            /// </summary>
            [Serializable()]
            public struct DistancesGroupsParameters
            {
                private string _groupId;
                private string _instrumentName;
                /// <summary>
                /// Addition-constant and scale-correction ids, read by FromDat from columns 27 and
                /// 28, the same columns that carry the ids of the 100 lines.
                /// </summary>
                private string _addConst;
                private string _scaleCorr;
                private double _a;
                private double _b;
                private double _c;

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                public string GroupId { get { return _groupId; } }
                /// <summary>
                /// Der Gerätetyp
                /// </summary>
                internal string InstrumentName { get { return _instrumentName; } }
                /// <summary>
                /// Additionskonstante
                /// </summary>
                public string AddConst { get { return _addConst; } }
                /// <summary>
                /// Massstabskorrektion
                /// </summary>
                public string ScaleCorr { get { return _scaleCorr; } }
                /// <summary>
                /// Koeffizientendiagonale (A)
                /// </summary>
                public double A { get { return _a; } }
                /// <summary>
                /// Koeffizientendiagonale (B)
                /// </summary>
                public double B { get { return _b; } }
                /// <summary>
                /// Koeffizientendiagonale (C)
                /// </summary>
                public double C { get { return _c; } }

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                internal void SetGroupId(string value)
                {
                    _groupId = value;
                }
                /// <summary>
                /// Der Gerätetyp
                /// </summary>
                internal void SetInstrumentName(string value)
                {
                    _instrumentName = value;
                }
                /// <summary>
                /// Additionskonstante
                /// </summary>
                internal void SetAddConst(string value)
                {
                    _addConst = value;
                }
                /// <summary>
                /// Massstabskorrektion
                /// </summary>
                internal void SetScaleCorr(string value)
                {
                    _scaleCorr = value;
                }
                /// <summary>
                /// Koeffizientendiagonale (A)
                /// </summary>
                internal void SetA(double value)
                {
                    _a = value;
                }
                /// <summary>
                /// Koeffizientendiagonale (B)
                /// </summary>
                internal void SetB(double value)
                {
                    _b = value;
                }
                /// <summary>
                /// Koeffizientendiagonale (C)
                /// </summary>
                internal void SetC(double value)
                {
                    _c = value;
                }

                /// <summary>
                /// Erzeugt eine neue Instanz der Struktur <c>LTOPSettings.LTOPStochastic.DistancesGroupsParameters</c>
                /// </summary>
                /// <param name="groupId">ID der Gruppe</param>
                /// <param name="instrName">Gerätetyp</param>
                /// <param name="add">Additionskonstante</param>
                /// <param name="scale">Massstabskorrektion</param>
                /// <param name="a">Koeffizientendiagonale (A)</param>
                /// <param name="b">Koeffizientendiagonale (B)</param>
                /// <param name="c">Koeffizientendiagonale (C)</param>
                public DistancesGroupsParameters(string groupId, string instrName, string add, string scale, double a, double b, double c)
                {
                    _groupId = LtopStochastic.GroupIdIsCaseSensitive ? groupId : groupId.ToUpper();
                    _instrumentName = instrName;
                    _addConst = LtopStochastic.GroupIdIsCaseSensitive ? add : add.ToUpper();
                    _scaleCorr = LtopStochastic.GroupIdIsCaseSensitive ? scale : scale.ToUpper();
                    _a = a;
                    _b = b;
                    _c = c;
                }
            }
            /// <summary>
            /// Parameter von Additionskonstanten oder Massstabskorrektionen
            /// </summary>
            [Serializable()]
            public struct ConstantOrScale
            {
                /// <summary>
                /// Ids are stored exactly as given, without the case rule of the group structs.
                /// </summary>
                private string _groupId;
                private LtopStochastic.CorrOrConstValueType _valueType;
                /// <summary>
                /// NaN when FromDat read a blank value field, together with ValueType Unknown.
                /// </summary>
                private double _value;

                /// <summary>
                /// Die ID der Gruppe
                /// </summary>
                internal string GroupId { get { return _groupId; } }
                /// <summary>
                /// Der Wert ist gegeben oder ein unbekannter Parameter
                /// </summary>
                internal LtopStochastic.CorrOrConstValueType ValueType { get { return _valueType; } }
                /// <summary>
                /// Der Wert
                /// </summary>
                internal double Value { get { return _value; } }

                /// <summary>
                /// Der Wert ist gegeben oder ein unbekannter Parameter
                /// </summary>
                internal void SetValueType(LtopStochastic.CorrOrConstValueType value)
                {
                    _valueType = value;
                }
                /// <summary>
                /// Der Wert
                /// </summary>
                internal void SetValue(double value)
                {
                    _value = value;
                }

                /// <summary>
                /// Erzeugt eine neue Instanz der Struktur <c>LTOPSettings.LTOPStochastic.ConstantOrScale</c>
                /// </summary>
                /// <param name="groupId">ID der Gruppe</param>
                /// <param name="type">Der Wert ist gegeben oder ein unbekannter Parameter</param>
                /// <param name="value">Der Wert</param>
                public ConstantOrScale(string groupId, LtopStochastic.CorrOrConstValueType type, double value)
                {
                    _groupId = groupId;
                    _valueType = type;
                    _value = value;
                }
            }
            /// <summary>
            /// Der Werttyp
            /// </summary>
            public enum CorrOrConstValueType
            {
                /// <summary>
                /// Der Wert ist ein gegebener Wert
                /// </summary>
                FixedValue = 0,
                /// <summary>
                /// Der Wert ist ein unbekannter Paramter
                /// </summary>
                Unknown = 1
            }
        }
        /// <summary>
        /// Die Parameter der Ausgleichungkontrolle für LTOP
        /// </summary>
        [Serializable()]
        public class LtopQualityReliability
        {
            /// <summary>
            /// Confidence level as a number: FromDat sets 95 or 39, and the report treats 39 as the
            /// first option.
            /// </summary>
            private int _confLevel;
            private LtopQualityReliability.ExternalReliabilityCalcMode _calcMode;
            /// <summary>
            /// Two entries, [0] planimetry and [1] altimetry, for the Wi and second-kind limits;
            /// chi-squared is a single value.
            /// </summary>
            private double[] _wi;
            private double _chi2;
            private double[] _err2ndKind;
            private bool _checkAv93Reliability;
            /// <summary>
            /// Tolerance level and point category as single digits, 0 meaning not set; FromDat
            /// enables the AV93 check only for 1 to 5 and 1 to 7.
            /// </summary>
            private int _tolLevel;
            private int _pointCat;
            /// <summary>
            /// Point pairs as two-element string arrays, [0] first and [1] second point name.
            /// </summary>
            private string[][] _relativeEllipses;
            private string[][] _relativeRectangles;
            private string[][] _relativeErrorsAltimetry;
            private string[][] _relativeReliabilitiesAltimetry;

            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LTOPQualityAndReliability</c>. Die Felder werden mit Standardwerten initilisiert.
            /// </summary>
            public LtopQualityReliability()
            {
                // Defaults: confidence 39, rectangle calculation, Wi 2.5, chi-squared and
                // second-kind limits 5, no AV93 check and empty pair lists, so loops over them run
                // zero times.
                _confLevel = 39;
                _calcMode = LtopQualityReliability.ExternalReliabilityCalcMode.Rectangle;
                _wi = new double[] { 2.5, 2.5 };
                _chi2 = 5.0;
                _err2ndKind = new double[] { 5.0, 5.0 };
                _checkAv93Reliability = false;
                _tolLevel = 0;
                _pointCat = 0;
                _relativeEllipses = new string[0][];
                _relativeRectangles = new string[0][];
                _relativeErrorsAltimetry = new string[0][];
                _relativeReliabilitiesAltimetry = new string[0][];
            }
            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LtopSettings.LTOPQualityAndReliability</c> der initialisiert wird mit den übergebenen Werten.
            /// </summary>
            /// <param name="confLevel">Vertrauensbereich</param>
            /// <param name="calcMode">Berechnungsart für die externe Zuverlässigkeit</param>
            /// <param name="wi">Wi-Schranken</param>
            /// <param name="chi2">Chi^2-Schranken</param>
            /// <param name="err2ndKind">Fehler 2. Art Schranken</param>
            /// <param name="checkAv93">AV93-Überprüfung</param>
            /// <param name="tolerance">Toleranzstufen</param>
            /// <param name="category">Punktkategorie</param>
            /// <param name="errorEllipses">Varianzkovarianzquellen für Fehlerellipsen</param>
            /// <param name="reliabilityRectangles">Varianzkovarianzquellen für Zuverlässigkeitsrechtecke</param>
            /// <param name="errorsAltimetry">Varianzkovarianzquellen f.d. Z. bzg. Höhenfehlerintervalle</param>
            /// <param name="reliabilitiesAltimetry">Varianzkovarianzquellen f.d. Z. bzg. Höhenzuverlässigkeitsintervalle</param>
            public LtopQualityReliability(int confLevel, LtopQualityReliability.ExternalReliabilityCalcMode calcMode, double[] wi, double chi2, double[] err2ndKind, bool checkAv93, int tolerance, int category, string[][] errorEllipses, string[][] reliabilityRectangles, string[][] errorsAltimetry, string[][] reliabilitiesAltimetry)
            {
                _confLevel = confLevel;
                _calcMode = calcMode;
                _wi = wi;
                _chi2 = chi2;
                _err2ndKind = err2ndKind;
                _checkAv93Reliability = checkAv93;
                _tolLevel = tolerance;
                _pointCat = category;
                _relativeEllipses = errorEllipses;
                _relativeRectangles = reliabilityRectangles;
                _relativeErrorsAltimetry = errorsAltimetry;
                _relativeReliabilitiesAltimetry = reliabilitiesAltimetry;
            }

            /// <summary>
            /// Vertrauensbereich
            /// </summary>
            internal int ConfidenceLevel { get { return _confLevel; } }
            /// <summary>
            /// Berechnungsart für die externe Zuverlässigkeit
            /// </summary>
            internal LtopQualityReliability.ExternalReliabilityCalcMode ExternalReliabilityCalculation { get { return _calcMode; } }
            /// <summary>
            /// Wi-Schranken
            /// </summary>
            internal double[] LimitWi { get { return _wi; } }
            /// <summary>
            /// Chi^2-Schranken
            /// </summary>
            internal double LimitChiSquared { get { return _chi2; } }
            /// <summary>
            /// Fehler 2. Art Schranken
            /// </summary>
            internal double[] LimitErrorSecondKind { get { return _err2ndKind; } }
            /// <summary>
            /// AV93-Überprüfung
            /// </summary>
            internal bool CheckAv93Reliability { get { return _checkAv93Reliability; } }
            /// <summary>
            /// Toleranzstufe
            /// </summary>
            internal int ToleranceLevel { get { return _tolLevel; } }
            /// <summary>
            /// Punktkategorie
            /// </summary>
            internal int PointCategory { get { return _pointCat; } }
            /// <summary>
            /// Varianzkovarianzquellen für Fehlerellipsen
            /// </summary>
            internal string[][] RelativeErrorEllipses { get { return _relativeEllipses; } }
            /// <summary>
            /// Varianzkovarianzquellen für Zuverlässigkeitsrechtecke
            /// </summary>
            internal string[][] RelativeReliabilityRectangles { get { return _relativeRectangles; } }
            /// <summary>
            /// Varianzkovarianzquellen f.d. Z. bzg. Höhenfehlerintervalle
            /// </summary>
            internal string[][] RelativeErrorsAltimetry { get { return _relativeErrorsAltimetry; } }
            /// <summary>
            /// Varianzkovarianzquellen f.d. Z. bzg. Höhenzuverlässigkeitsintervalle
            /// </summary>
            internal string[][] RelativeReliabilitiesAltimetry { get { return _relativeReliabilitiesAltimetry; } }

            /// <summary>
            /// Vertrauensbereich
            /// </summary>
            internal void SetConfidenceLevel(int value)
            {
                _confLevel = value;
            }
            /// <summary>
            /// Berechnungsart für die externe Zuverlässigkeit
            /// </summary>
            internal void SetExternalReliabilityCalculation(LtopQualityReliability.ExternalReliabilityCalcMode value)
            {
                _calcMode = value;
            }
            /// <summary>
            /// Wi-Schranken
            /// </summary>
            internal void SetLimitWi(double[] value)
            {
                _wi = value;
            }
            /// <summary>
            /// Chi^2-Schranken
            /// </summary>
            internal void SetLimitChiSquared(double value)
            {
                _chi2 = value;
            }
            /// <summary>
            /// Fehler 2. Art Schranken
            /// </summary>
            internal void SetLimitErrorSecondKind(double[] value)
            {
                _err2ndKind = value;
            }
            /// <summary>
            /// AV93-Überprüfung
            /// </summary>
            internal void SetCheckAv93Reliability(bool value)
            {
                _checkAv93Reliability = value;
            }
            /// <summary>
            /// Toleranzstufen
            /// </summary>
            internal void SetToleranceLevel(int value)
            {
                _tolLevel = value;
            }
            /// <summary>
            /// Punktkategorie
            /// </summary>
            internal void SetPointCategory(int value)
            {
                _pointCat = value;
            }
            /// <summary>
            /// Varianzkovarianzquellen für Fehlerellipsen
            /// </summary>
            internal void SetRelativeErrorEllipses(string[][] value)
            {
                _relativeEllipses = value;
            }
            /// <summary>
            /// Varianzkovarianzquellen für Zuverlässigkeitsrechtecke
            /// </summary>
            internal void SetRelativeReliabilityRectangles(string[][] value)
            {
                _relativeRectangles = value;
            }
            /// <summary>
            /// Varianzkovarianzquellen f.d. Z. bzg. Höhenfehlerintervalle
            /// </summary>
            internal void SetRelativeErrorsAltimetry(string[][] value)
            {
                _relativeErrorsAltimetry = value;
            }
            /// <summary>
            /// Varianzkovarianzquellen f.d. Z. bzg. Höhenzuverlässigkeitsintervalle
            /// </summary>
            internal void SetRelativeReliabilitiesAltimetry(string[][] value)
            {
                _relativeReliabilitiesAltimetry = value;
            }
            /// <summary>
            /// Gibt eine Kurzversion zurück
            /// </summary>
            public override string ToString()
            {
                return "";
            }

            /// <summary>
            /// Berechnungsart für die externe Zuverlässigkeit
            /// </summary>
            public enum ExternalReliabilityCalcMode
            {
                /// <summary>
                /// Nicht berechnen
                /// </summary>
                None = 0,
                /// <summary>
                /// Fehler in Richtung der grössten Na
                /// </summary>
                BiggestNa = 1,
                /// <summary>
                /// Zuverlässigkeitsrechteck
                /// </summary>
                Rectangle = 2
            }
        }
        /// <summary>
        /// Systemeinstellungen für das Protokoll (LTOP)
        /// </summary>
        [Serializable()]
        public class LtopOutput
        {
            /// <summary>
            /// Language code; ToDat maps fr, it and en to digits and anything else to 0.
            /// </summary>
            private string _langId;
            /// <summary>
            /// The report, CompareTo and ToDat all index elements [0] and [1], so exactly two title
            /// lines are needed.
            /// </summary>
            private string[] _titleLines;
            private bool _writeNormalMat;
            private bool _writeVarCovMat;
            private bool _writeCoeffMat;
            private bool _writeIsUnits;
            private bool _writeOldPrn;
            /// <summary>
            /// Lines per page; ToDat writes 0 as 62.
            /// </summary>
            private int _prnLinesPerPage;

            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LTOPSettings.LTOPOutput</c>. Die Felder werden mit Standardwerten initilisiert.
            /// </summary>
            public LtopOutput()
            {
                // The language is taken from MainForm.LangId when the object is created; later
                // changes there do not affect this object.
                _langId = MainForm.LangId;
                _titleLines = new string[] { "", "" };
                _writeNormalMat = false;
                _writeVarCovMat = false;
                _writeCoeffMat = false;
                _writeIsUnits = false;
                _writeOldPrn = false;
                _prnLinesPerPage = 62;
            }
            /// <summary>
            /// Erzeugt eine neue Instanz der Klasse <c>LTOPSettings.LTOPOutput</c> der initialisiert wird mit den übergebenen Werten.
            /// </summary>
            /// <param name="langId">Die Sprache des Protokolls (LTOP)</param>
            /// <param name="titleLines">Die Titelzeil en(LTOP)</param>
            /// <param name="writeNormalEqu">Normalgleichungen ins Protokoll schreiben oder nicht(LTOP)</param>
            /// <param name="writeQxx">Kofaktoren und Korrelationen ins Protokoll schreiben oder nicht(LTOP)</param>
            /// <param name="writeA">Koeffizientenmatrix A ins Protokoll schreiben oder nicht(LTOP)</param>
            /// <param name="writeIsUnits">Ausgleichung mit Einheitsmatrix ins Protokoll schreiben oder nicht(LTOP)</param>
            /// <param name="writePrn">.prn-Datei ins Protokoll schreiben oder nicht(LTOP)</param>
            /// <param name="linesPerPage">Anzahl Zeilen pro Seite(LTOP)</param>
            public LtopOutput(string langId, string[] titleLines, bool writeNormalEqu, bool writeQxx, bool writeA, bool writeIsUnits, bool writePrn, int linesPerPage)
            {
                _langId = langId;
                _titleLines = titleLines;
                _writeNormalMat = writeNormalEqu;
                _writeVarCovMat = writeQxx;
                _writeCoeffMat = writeA;
                _writeIsUnits = writeIsUnits;
                _writeOldPrn = writePrn;
                _prnLinesPerPage = linesPerPage;
            }

            /// <summary>
            /// Die Sprache des Protokolls (LTOP)
            /// </summary>
            internal string LanguageId { get { return _langId; } }
            /// <summary>
            /// Die Titelzeilen (LTOP)
            /// </summary>
            internal string[] TitleLines { get { return _titleLines; } }
            /// <summary>
            /// Normalgleichungen ins Protokoll schreiben oder nicht (LTOP)
            /// </summary>
            internal bool WriteNormalEquMatrices { get { return _writeNormalMat; } }
            /// <summary>
            /// Kofaktoren und Korrelationen ins Protokoll schreiben oder nicht (LTOP)
            /// </summary>
            internal bool WriteVarianceCovarMatrices { get { return _writeVarCovMat; } }
            /// <summary>
            /// Koeffizientenmatrix A ins Protokoll schreiben oder nicht (LTOP)
            /// </summary>
            internal bool WriteCoefficientsMatrix { get { return _writeCoeffMat; } }
            /// <summary>
            /// Ausgleichung mit Einheitsmatrix ins Protokoll schreiben oder nicht (LTOP)
            /// </summary>
            internal bool WriteIsUnits { get { return _writeIsUnits; } }
            /// <summary>
            /// .prn-Datei ins Protokoll schreiben oder nicht (LTOP)
            /// </summary>
            internal bool WritePrnFile { get { return _writeOldPrn; } }
            /// <summary>
            /// Anzahl Zeilen pro Seite (LTOP)
            /// </summary>
            internal int PrnLinesPerPage { get { return _prnLinesPerPage; } }

            /// <summary>
            /// Die Sprache des Protokolls (LTOP) einstellen
            /// </summary>
            /// <param name="value">Sprachkürzel</param>
            internal void SetLanguageId(string value)
            {
                _langId = value;
            }
            /// <summary>
            /// Die Titelzeilen (LTOP) einstellen
            /// </summary>
            internal void SetTitleLines(string[] value)
            {
                _titleLines = value;
            }
            /// <summary>
            /// Normalgleichungen ins Protokoll schreiben oder nicht (LTOP) einstellen
            /// </summary>
            internal void SetWriteNormalEquMatrices(bool value)
            {
                _writeNormalMat = value;
            }
            /// <summary>
            /// Kofaktoren und Korrelationen ins Protokoll schreiben oder nicht (LTOP) einstellen
            /// </summary>
            internal void SetWriteVarianceCovarMatrices(bool value)
            {
                _writeVarCovMat = value;
            }
            /// <summary>
            /// Koeffizientenmatrix A ins Protokoll schreiben oder nicht (LTOP) einstellen
            /// </summary>
            internal void SetWriteCoefficientsMatrix(bool value)
            {
                _writeCoeffMat = value;
            }
            /// <summary>
            /// Ausgleichung mit Einheitsmatrix ins Protokoll schreiben oder nicht (LTOP) einstellen
            /// </summary>
            internal void SetWriteIsUnites(bool value)
            {
                _writeIsUnits = value;
            }
            /// <summary>
            /// .prn-Datei ins Protokoll schreiben oder nicht (LTOP) einstellen
            /// </summary>
            internal void SetWritePrnFile(bool value)
            {
                _writeOldPrn = value;
            }
            /// <summary>
            /// Anzahl Zeilen pro Seite (LTOP) einstellen
            /// </summary>
            internal void SetPrnLinesPerPage(int value)
            {
                _prnLinesPerPage = value;
            }
            /// <summary>
            /// Gibt eine Kurzversion zurück
            /// </summary>
            public override string ToString()
            {
                return "";
            }
        }

        #endregion
    }
}
