/*
 * Holds every option of the transint transformer: a Transformation object and an Interpolation
 * object hold most of the state, and file paths plus report and drawing options sit in fields of
 * this class. Most properties only pass reads and writes through to one of those two objects.
 * Setting a value here or through the Transformation or Interpolation getter therefore changes the
 * same state. Three computed flags sort the integer TransformationMethod code into groups that the
 * transformer and its callers can test without repeating the code lists.
 */
using System;
using System.Xml.Serialization;


namespace dortavel.geodesy.geosuite.transformer.transint
{
    /// <summary>
    /// Marked serializable and derived from TransformerSettings; the transformer reads it back
    /// through its TransintSettings property and passes its ToXml output to the batch engine.
    /// </summary>
    [Serializable()]
    public class TransintSettings : TransformerSettings
    {
        #region Properties

            /// <summary>
            /// Returns the same dictionary instance on each call, so any change a caller makes to
            /// it stays on this settings object; keys are Reference values and values their short
            /// labels.
            /// </summary>
            [SkipPropertyComparison()]
            public override System.Collections.Generic.Dictionary<object, string> AvailableReferences
            {
                get
                {
                    return _availableReferences;
                }
            }

            /// <summary>
            /// Read-only; starts as the Lv03 reference and this class has no setter to change it.
            /// </summary>
            [SkipPropertyComparison()]
            public override object DefaultInputReference
            {
                get
                {
                    return _defaultInputReference;
                }
            }

            /// <summary>
            /// Read-only; starts as the Lv95 reference, so the default pair goes from Lv03 to Lv95.
            /// </summary>
            [SkipPropertyComparison()]
            public override object DefaultOutputReference
            {
                get
                {
                    return _defaultOutputReference;
                }
            }

            /// <summary>
            /// The code is stored on the shared Transformation object with no range check; the
            /// three flags below test it against fixed values.
            /// </summary>
            public int TransformationMethod
            {
                get
                {
                    return _transformation.Method;
                }
                set
                {
                    _transformation.Method = value;
                }
            }

            /// <summary>
            /// True only for codes 0, 5, 6 and 8; for example, code 5 gives true here and in
            /// IsAlwaysTransformationMethod, while code 3 gives false in both.
            /// </summary>
            public bool IsUniformTransformationMethod
            {
                get
                {
                    return
                        TransformationMethod == 0 ||
                        TransformationMethod == 5 ||
                        TransformationMethod == 6 ||
                        TransformationMethod == 8;
                }
            }

            /// <summary>
            /// True for codes 1, 2, 4, 5, 6 and 8; codes 0 and 3 are the only ones among 0 to 8
            /// that NeedsSupportPoints accepts but this flag does not.
            /// </summary>
            public bool IsAlwaysTransformationMethod
            {
                get
                {
                    return
                        TransformationMethod == 1 ||
                        TransformationMethod == 2 ||
                        TransformationMethod == 4 ||
                        TransformationMethod == 5 ||
                        TransformationMethod == 6 ||
                        TransformationMethod == 8;
                }
            }

            /// <summary>
            /// True for codes 0, 3, 4, 6 and 8, or for any code when interpolation runs; for
            /// example, code 1 with Interpolation.Execute set gives true, and code 1 without it
            /// gives false.
            /// </summary>
            public bool NeedsSupportPoints
            {
                get
                {
                    return
                        TransformationMethod == 0 ||
                        TransformationMethod == 3 ||
                        TransformationMethod == 4 ||
                        TransformationMethod == 6 ||
                        TransformationMethod == 8 ||
                        Interpolation.Execute;
                }
            }

            /// <summary>
            /// This and the following boolean and integer properties up to RobustEstimationStrategy
            /// store nothing here; each reads and writes the matching member of the Transformation
            /// object.
            /// </summary>
            public bool BiasedTransformation
            {
                get
                {
                    return _transformation.BiasedParameters;
                }
                set
                {
                    _transformation.BiasedParameters = value;
                }
            }

            public bool ParametersFixed
            {
                get
                {
                    return _transformation.ParametersFixed;
                }
                set
                {
                    _transformation.ParametersFixed = value;
                }
            }

            public bool MapProjection
            {
                get
                {
                    return _transformation.MapProjection;
                }
                set
                {
                    _transformation.MapProjection = value;
                }
            }

            public bool Degenerated
            {
                get
                {
                    return _transformation.Degenerated;
                }
                set
                {
                    _transformation.Degenerated = value;
                }
            }

            public bool Shear
            {
                get
                {
                    return _transformation.Shear;
                }
                set
                {
                    _transformation.Shear = value;
                }
            }

            public bool HeightAverage
            {
                get
                {
                    return _transformation.HeightAverage;
                }
                set
                {
                    _transformation.HeightAverage = value;
                }
            }

            public bool RelativeHeights
            {
                get
                {
                    return _transformation.RelativeHeights;
                }
                set
                {
                    _transformation.RelativeHeights = value;
                }
            }

            public bool ProcessInverse
            {
                get
                {
                    return _transformation.ProcessInverse;
                }
                set
                {
                    _transformation.ProcessInverse = value;
                }
            }

            public bool RobustEstimation
            {
                get
                {
                    return _transformation.RobustEstimation;
                }
                set
                {
                    _transformation.RobustEstimation = value;
                }
            }

            /// <summary>
            /// Passed through without validation, so whatever integer is set reaches the
            /// Transformation object unchanged.
            /// </summary>
            public int RobustEstimationStrategy
            {
                get
                {
                    return _transformation.RobustEstimationStrategy;
                }
                set
                {
                    _transformation.RobustEstimationStrategy = value;
                }
            }

            /// <summary>
            /// The same flag that NeedsSupportPoints reads through the Interpolation getter, so
            /// turning it on makes support points required for every method code.
            /// </summary>
            public bool InterpolationExecute
            {
                get
                {
                    return _interpolation.Execute;
                }
                set
                {
                    _interpolation.Execute = value;
                }
            }

            /// <summary>
            /// Kept as a string; the transformer compares it with "2" and "3" to pick grid or
            /// triangular interpolation and parses it as an integer to decide whether support
            /// points are needed.
            /// </summary>
            public string InterpolationMethod
            {
                get
                {
                    return _interpolation.Method;
                }
                set
                {
                    _interpolation.Method = value;
                }
            }

            /// <summary>
            /// The transformer adds 1 to this value before casting it to the grid interpolation
            /// function enum, so 0 becomes enum value 1.
            /// </summary>
            public int InterpolationGridFunction
            {
                get
                {
                    return _interpolation.InterpolationFunction;
                }
                set
                {
                    _interpolation.InterpolationFunction = value;
                }
            }

            public string InterpolationGridFile
            {
                get
                {
                    return _interpolation.GridFile;
                }
                set
                {
                    _interpolation.GridFile = value;
                }
            }

            public string InterpolationFineltraFile
            {
                get
                {
                    return _interpolation.FineltraFile;
                }
                set
                {
                    _interpolation.FineltraFile = value;
                }
            }

            /// <summary>
            /// Passed together with the Fineltra file when the transformer sets up triangular
            /// network interpolation.
            /// </summary>
            public int InterpolationFineltraYear
            {
                get
                {
                    return _interpolation.FineltraYear;
                }
                set
                {
                    _interpolation.FineltraYear = value;
                }
            }

            /// <summary>
            /// The transformer turns this into a boolean by testing for 0, so any nonzero value
            /// gives the other direction.
            /// </summary>
            public int InterpolationFineltraSense
            {
                get
                {
                    return _interpolation.FineltraSense;
                }
                set
                {
                    _interpolation.FineltraSense = value;
                }
            }

            /// <summary>
            /// When not null, the transformer passes its first two elements to the interpolation
            /// setup; when null, it uses the overload without them.
            /// </summary>
            public double[] InterpolationExceptionTranslation
            {
                get
                {
                    return _interpolation.ExceptionTranslation;
                }
                set
                {
                    _interpolation.ExceptionTranslation = value;
                }
            }

            /// <summary>
            /// Null by default; GetInputFiles skips it while null or empty, and GetDependencies
            /// lists it only if the file exists.
            /// </summary>
            public string InputSupportPointsFile
            {
                get
                {
                    return _inputSupportPointsFile;
                }
                set
                {
                    _inputSupportPointsFile = value;
                }
            }

            public string OutputSupportPointsFile
            {
                get
                {
                    return _outputSupportPointsFile;
                }
                set
                {
                    _outputSupportPointsFile = value;
                }
            }

            /// <summary>
            /// Defaults to true; the transformer returns it directly from
            /// DoComputeDifferencesInputOutput.
            /// </summary>
            public bool GenerateDifferencesFile
            {
                get
                {
                    return _generateDifferencesFile;
                }
                set
                {
                    _generateDifferencesFile = value;
                }
            }

            /// <summary>
            /// Starts as the three strings "no", "dot" and "vector"; the setter replaces the whole
            /// array reference.
            /// </summary>
            public string[] DrawingResidualApply
            {
                get
                {
                    return _drawingResidualApply;
                }
                set
                {
                    _drawingResidualApply = value;
                }
            }

            /// <summary>
            /// Defaults to 1000.
            /// </summary>
            public double DrawingResidualScale
            {
                get
                {
                    return _drawingResidualScale;
                }
                set
                {
                    _drawingResidualScale = value;
                }
            }

            /// <summary>
            /// Defaults to false, with a tolerance of 0.05 in the next property.
            /// </summary>
            public bool SupportComparison
            {
                get
                {
                    return _supportComparison;
                }
                set
                {
                        _supportComparison = value;
                }
            }

            public double SupportComparisonTolerance
            {
                get
                {
                    return _supportComparisonTolerance;
                }
                set
                {
                        _supportComparisonTolerance = value;
                }
            }

            /// <summary>
            /// Defaults to true, with a manual scale of 1 in the next property.
            /// </summary>
            public bool PointTextAutoScale
            {
                get
                {
                    return _pointTextAutoScale;
                }
                set
                {
                    _pointTextAutoScale = value;
                }
            }

            public double PointTextScale
            {
                get
                {
                    return _pointTextScale;
                }
                set
                {
                    _pointTextScale = value;
                }
            }

            /// <summary>
            /// Read-only, so the object built at field initialisation is never replaced by this
            /// class; callers change its members instead.
            /// </summary>
            public Transformation Transformation
            {
                get
                {
                    return _transformation;
                }
            }

            /// <summary>
            /// Read-only like Transformation; NeedsSupportPoints and the transformer read Execute,
            /// Method and the file settings through it.
            /// </summary>
            public Interpolation Interpolation
            {
                get
                {
                    return _interpolation;
                }
            }

        #endregion

        #region Fields

            /// <summary>
            /// Built once per instance; each entry's label comes from Coordinates.GetShortLabel for
            /// that reference, so only these three references are offered.
            /// </summary>
            private System.Collections.Generic.Dictionary<object, string> _availableReferences = new System.Collections.Generic.Dictionary<object, string>() {
                {dortavel.geodesy.dll.Reference.Lv03, dortavel.geodesy.dll.Coordinates.GetShortLabel(dortavel.geodesy.dll.Reference.Lv03)},
                {dortavel.geodesy.dll.Reference.Lv95, dortavel.geodesy.dll.Coordinates.GetShortLabel(dortavel.geodesy.dll.Reference.Lv95)},
                {dortavel.geodesy.dll.Reference.Wgs84, dortavel.geodesy.dll.Coordinates.GetShortLabel(dortavel.geodesy.dll.Reference.Wgs84)}
            };
            private object _defaultInputReference = dortavel.geodesy.dll.Reference.Lv03;
            private object _defaultOutputReference = dortavel.geodesy.dll.Reference.Lv95;
            /// <summary>
            /// Each settings instance owns one Transformation and one Interpolation object, and
            /// every delegating property above works on them.
            /// </summary>
            private Transformation _transformation = new Transformation();
            private Interpolation _interpolation = new Interpolation();
            private string _inputSupportPointsFile = null;
            private string _outputSupportPointsFile = null;
            private bool _generateDifferencesFile = true;
            private string[] _drawingResidualApply = new string[] { "no", "dot", "vector" };
            private double _drawingResidualScale = 1000;
            private bool _supportComparison = false;
            private double _supportComparisonTolerance = 0.05;
            private bool _pointTextAutoScale = true;
            private double _pointTextScale = 1;

        #endregion
    }
}
