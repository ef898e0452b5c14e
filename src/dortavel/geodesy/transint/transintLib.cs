/*
 * Transforms queued points with one TRANSINT dataset. AddPoint fills four parallel lists that
 * share an index: id, object id, a copy of the coordinates and the dimension.
 * ComputeTransformation loads the support points when they are needed and builds a Helmert
 * transformation, which may be identity, fixed or fitted. It computes residuals at the support
 * points, then corrects each transformed point either by interpolating those residuals or through
 * a grid or network. Its finally block empties the queue on every exit, and Abort sets a volatile
 * flag that the per-point loop checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.transint.framework;
using dortavel.geodesy.transint.transformation;
using dortavel.geodesy.transint.util;

namespace dortavel.geodesy.transint
{
    /// <summary>
    /// TRANSINT calculation: a dataset (SetTransformation) is applied to the points queued with
    /// AddPoint. The transformation is fixed or estimated from the support points of the local
    /// (input) and global (output) coordinate files; the residuals left at the support points are
    /// then interpolated (TRANSINT weighting, Shepard), or the points are interpolated through a
    /// grid or a FINELTRA network. Heights are passed through.
    /// </summary>
    public class transintLib
    {
        /// <summary>Write full file paths in the report (else the file names only).</summary>
        public static bool WriteFullPaths = true;

        public delegate void ProgressEventHandler(object sender, TransintLibEventArgs e);

        /// <summary>
        /// Raised only when the whole percentage changes, so at most once per percent value however
        /// many points are queued.
        /// </summary>
        public event ProgressEventHandler ExecutionProgress;

        public class TransintLibEventArgs : EventArgs
        {
            /// <summary>
            /// CurrentCoordinates is the same result array that is stored in newCoordinates for
            /// that point, so a handler that writes to it changes the returned result.
            /// </summary>
            public TransintLibEventArgs(double[] currentCoordinates, int percent, long estimatedRemainingSeconds)
            {
                CurrentCoordinates = currentCoordinates;
                Percent = percent;
                EstimatedRemainingSeconds = estimatedRemainingSeconds;
            }

            public double[] CurrentCoordinates { get; private set; }
            public int Percent { get; private set; }
            public long EstimatedRemainingSeconds { get; private set; }
        }

        /// <summary>A support point with its coordinates, a priori mean error [m] and results.</summary>
        internal class SupportPoint
        {
            public string Name;
            public bool Active;
            public double[] Local;
            public double[] Global;
            /// <summary>
            /// Combined a priori error in metres, kept above zero by LoadSupportPoints; it scales
            /// the residual tolerance and gives the fit weight 1/Sigma².
            /// </summary>
            public double Sigma;
            /// <summary>
            /// Global minus transformed local, set in ComputeTransformation for every loaded point,
            /// inactive ones included.
            /// </summary>
            public double[] Residual;
            /// <summary>
            /// Stays 1 unless the parameters are fitted, in which case the fit's factor is copied
            /// in for active points only.
            /// </summary>
            public double RobustFactor = 1;
        }

        /// <summary>
        /// Return codes of ComputeTransformation, where 0 means success.
        /// </summary>
        private const int ErrorDefinition = 1, ErrorSupportPoints = 2, ErrorAborted = 3, ErrorCalculation = 4;

        /// <summary>
        /// Used only to format numbers in warnings and the report, never to parse input.
        /// </summary>
        private readonly CultureInfo _culture;
        private TransintDefinition _definition;
        private readonly List<object> _ids = new List<object>();
        private readonly List<int> _objectIds = new List<int>();
        private readonly List<double[]> _coordinates = new List<double[]>();
        private readonly List<Dimension> _dimensions = new List<Dimension>();
        /// <summary>
        /// Volatile so that an Abort call from another thread is seen by the running point loop.
        /// </summary>
        private volatile bool _abort;

        public transintLib(string langId)
        {
            try
            {
                _culture = new CultureInfo(langId);
            }
            catch (Exception)
            {
                // An invalid or unknown langId makes the CultureInfo constructor throw, and the
                // current culture is used instead.
                _culture = CultureInfo.CurrentCulture;
            }
        }

        /// <summary>Sets the dataset from its XML definition (TransintSettings.ToXml).</summary>
        public void SetTransformation(XmlNode definition)
        {
            // Replaces any earlier dataset and leaves the point queue untouched.
            _definition = new TransintDefinition(definition);
        }

        /// <summary>Queues a point: E, N, H, of which the dimension tells the meaningful ones.</summary>
        public void AddPoint(object id, int objectId, double[] coordinates, Dimension dimension)
        {
            _ids.Add(id);
            _objectIds.Add(objectId);
            // The cloned array lets the caller reuse its own. A 2D point needs indices 0 and 1,
            // and any other dimension also needs index 2.
            _coordinates.Add((double[])coordinates.Clone());
            _dimensions.Add(dimension);
        }

        public void Abort()
        {
            // ComputeTransformation resets the flag when it starts, so calling this before the
            // computation has no effect.
            _abort = true;
        }

        /// <summary>Lower left and upper right corner of the support points, in the local or the global system.</summary>
        public void GetSupportPointsExtents(bool globalSystem, out double[] lowerLeft, out double[] upperRight)
        {
            List<string> problems = new List<string>();
            // Inactive points count too. If a file cannot be read, the exception's message becomes
            // the first problem and is thrown below.
            List<SupportPoint> points = LoadSupportPoints(problems);
            if (points.Count == 0)
            {
                throw new InvalidOperationException(problems.Count > 0 ? problems[0] : "No support points");
            }
            lowerLeft = new double[] { double.MaxValue, double.MaxValue };
            upperRight = new double[] { double.MinValue, double.MinValue };
            // For points (1, 5) and (3, 2), lowerLeft becomes (1, 2) and upperRight becomes (3,
            // 5).
            foreach (SupportPoint p in points)
            {
                double[] c = globalSystem ? p.Global : p.Local;
                for (int k = 0; k < 2; k++)
                {
                    lowerLeft[k] = Math.Min(lowerLeft[k], c[k]);
                    upperRight[k] = Math.Max(upperRight[k], c[k]);
                }
            }
        }

        /// <summary>
        /// Computes the queued points and clears the queue. Returns 0 on success with one result
        /// per point (E, N, H, NaN where the point has none) and warnings as (object id, text);
        /// else 1 (dataset), 2 (support points, grid or network), 3 (aborted) or 4 (calculation)
        /// with errorMsg.
        /// </summary>
        public int ComputeTransformation(string reportFile, string drawingFile, object reportExternalData, out object[] id, out double[][] newCoordinates, out object[][] warnings, out string errorMsg)
        {
            // Taken before the finally block clears the queue, so id[i] matches newCoordinates[i].
            id = _ids.ToArray();
            newCoordinates = null;
            warnings = null;
            errorMsg = null;
            _abort = false;
            List<object[]> warningList = new List<object[]>();
            try
            {
                if (_definition == null)
                {
                    errorMsg = "No TRANSINT dataset defined";
                    return ErrorDefinition;
                }
                TransintDefinition def = _definition;
                // Residual interpolation (methods 0 and 1) and estimated parameters need support
                // points. Grid or network interpolation with fixed or no parameters does not.
                bool needSupport = (def.Transform && !def.ParametersFixed) || (def.Interpolate && def.Method < 2);
                List<string> problems = new List<string>();
                List<SupportPoint> support = needSupport ? LoadSupportPoints(problems) : new List<SupportPoint>();
                foreach (string problem in problems)
                {
                    // Problems with the files apply to no single point, so they are reported with
                    // object id -1.
                    warningList.Add(new object[] { -1, problem });
                }
                List<SupportPoint> active = support.FindAll(p => p.Active);
                // Fitting 6 parameters needs 3 points, 2 parameters needs 1, and any other count
                // (e.g. 4) needs 2. Without a fit, interpolation alone still needs 1.
                int required = !def.Transform || def.ParametersFixed ? 1 : (def.ParametersCount == 6 ? 3 : (def.ParametersCount == 2 ? 1 : 2));
                if (needSupport && active.Count < required)
                {
                    errorMsg = "Not enough active support points (" + active.Count + ", at least " + required + " needed)" + (problems.Count > 0 ? ": " + problems[0] : "");
                    return ErrorSupportPoints;
                }

                // Only active points enter the fit, but every loaded point gets a residual below.
                Helmert transformation = Transformation(def, active);
                foreach (SupportPoint p in support)
                {
                    double e, n;
                    transformation.Apply(p.Local[0], p.Local[1], out e, out n);
                    p.Residual = new double[] { p.Global[0] - e, p.Global[1] - n };
                    // The tolerance is a multiple of Sigma. With Sigma 0.01 and Tolerance 3 the
                    // limit is 0.03 m, so residual (0.02, 0.03), whose norm is about 0.0361, gives
                    // a warning of 36.1 mm.
                    if (def.Transform && def.Tolerance > 0 && Norm(p.Residual) > def.Tolerance * p.Sigma)
                    {
                        warningList.Add(new object[] { -1, "Support point " + p.Name + ": residual " + (Norm(p.Residual) * 1000).ToString("0.0", _culture) + " mm exceeds the tolerance" });
                    }
                }

                Interpolation interpolation = null;
                dortavel.geodesy.dll.Transint pointInterpolation = null;
                if (def.Interpolate)
                {
                    if (def.Method < 2)
                    {
                        List<double[]> positions = new List<double[]>(), values = new List<double[]>();
                        foreach (SupportPoint p in active)
                        {
                            // Global minus residual is the transformed local position, the same
                            // place where Correction is later evaluated for queued points.
                            positions.Add(new double[] { p.Global[0] - p.Residual[0], p.Global[1] - p.Residual[1] });
                            values.Add(p.Residual);
                        }
                        // Method 0 uses the TRANSINT weighted mean and method 1 uses Shepard, both
                        // fed only with active points.
                        interpolation = def.Method == 0
                            ? (Interpolation)new WeightedMean(positions, values, def.Power, def.D0, def.Radius, def.MinSupportPoints)
                            : new Shepard(positions, values, def.NodalFunction, def.NQ, def.NW, def.Radius);
                    }
                    else
                    {
                        // Method 2 means grid and any higher method means network. On failure the
                        // message from PointInterpolation is returned with code 2.
                        pointInterpolation = PointInterpolation(def, out errorMsg);
                        if (pointInterpolation == null)
                        {
                            return ErrorSupportPoints;
                        }
                    }
                }

                newCoordinates = new double[_coordinates.Count][];
                Stopwatch watch = Stopwatch.StartNew();
                int lastPercent = -1;
                for (int i = 0; i < _coordinates.Count; i++)
                {
                    if (_abort)
                    {
                        errorMsg = "Calculation aborted";
                        return ErrorAborted;
                    }
                    double[] c = _coordinates[i];
                    // E and N stay NaN unless the dimension is 2D or 3D. The height is carried
                    // over unchanged except for 2D points.
                    double[] result = new double[] { double.NaN, double.NaN, _dimensions[i] == Dimension.Position_2D ? double.NaN : c[2] };
                    if (_dimensions[i] == Dimension.Position_2D || _dimensions[i] == Dimension.PositionAndHeight_3D)
                    {
                        transformation.Apply(c[0], c[1], out result[0], out result[1]);
                        if (interpolation != null)
                        {
                            // The correction is added after the transformation and is evaluated at
                            // the transformed position.
                            double[] correction = interpolation.Correction(result[0], result[1]);
                            result[0] += correction[0];
                            result[1] += correction[1];
                        }
                        else if (pointInterpolation != null)
                        {
                            Interpolate(pointInterpolation, i, result, warningList);
                        }
                    }
                    newCoordinates[i] = result;
                    // The long product keeps (i+1)*100 from overflowing. With 3 points the
                    // percentages are 33, 66 and 100.
                    int percent = (int)((i + 1) * 100L / _coordinates.Count);
                    if (percent != lastPercent && ExecutionProgress != null)
                    {
                        lastPercent = percent;
                        // Extrapolates the mean time per point: 2 s after 50 of 200 points gives
                        // 0.04 * 150 = 6 s remaining.
                        long remaining = (long)(watch.Elapsed.TotalSeconds / (i + 1) * (_coordinates.Count - i - 1));
                        ExecutionProgress(this, new TransintLibEventArgs(result, percent, remaining));
                    }
                }

                // Any exception from writing the report ends up in the catch and returns code 4.
                if (reportFile != null && def.WriteReport)
                {
                    new TransintReport(def, _culture, WriteFullPaths).Write(reportFile, reportExternalData, transformation, support, _coordinates.Count, warningList);
                }
                // warnings is null, not an empty array, when nothing was reported.
                warnings = warningList.Count > 0 ? warningList.ToArray() : null;
                return 0;
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
                // Partial results are dropped, so a failure never returns some points computed and
                // others not.
                newCoordinates = null;
                return ErrorCalculation;
            }
            finally
            {
                // Runs after early returns and errors as well, so a retry requires the points to
                // be queued again.
                _ids.Clear();
                _objectIds.Clear();
                _coordinates.Clear();
                _dimensions.Clear();
            }
        }

        /// <summary>
        /// The fixed transformation, the one estimated from the active support points (origins at
        /// their centre of gravity unless given), or the identity when none is executed.
        /// </summary>
        private static Helmert Transformation(TransintDefinition def, List<SupportPoint> active)
        {
            if (!def.Transform)
            {
                return new Helmert(2, new double[2], new double[2]);
            }
            if (def.ParametersFixed)
            {
                return new Helmert(def.ParametersCount, def.InputOrigin ?? new double[2], def.OutputOrigin ?? new double[2], def.Translations, def.Rotations, def.Scales);
            }
            List<double[]> local = active.ConvertAll(p => p.Local), global = active.ConvertAll(p => p.Global);
            // A point with Sigma 0.02 m gets weight 2500.
            double[] weights = active.ConvertAll(p => 1 / (p.Sigma * p.Sigma)).ToArray();
            // Each origin falls back to the centroid of the active points only when the dataset
            // gives none.
            Helmert helmert = new Helmert(def.ParametersCount, def.InputOrigin ?? Centre(local), def.OutputOrigin ?? Centre(global));
            helmert.Fit(local, global, weights, def.Robust);
            for (int i = 0; i < active.Count; i++)
            {
                // RobustFactors[i] belongs to active[i] because local, global and weights were all
                // built from active in the same order.
                active[i].RobustFactor = helmert.RobustFactors[i];
            }
            return helmert;
        }

        private static dortavel.geodesy.dll.Transint PointInterpolation(TransintDefinition def, out string errorMsg)
        {
            errorMsg = null;
            dortavel.geodesy.dll.Transint result = new dortavel.geodesy.dll.Transint();
            try
            {
                double[] t = def.OutsideTranslation;
                if (def.Method == 2)
                {
                    // The dataset's grid function index is shifted by one to get the enum value,
                    // so 0 maps to enum value 1.
                    dortavel.geodesy.dll.GridInterpolationFunction function = (dortavel.geodesy.dll.GridInterpolationFunction)(def.GridFunction + 1);
                    if (t == null) result.CreateGridInterpolation(def.GridFile, function);
                    else result.CreateGridInterpolation(def.GridFile, function, t[0], t[1]);
                }
                else
                {
                    // Sense 0 is passed as true, and any other value as false.
                    if (t == null) result.CreateTriangularNetworkInterpolation(def.NetworkFile, def.Sense == 0, def.Year);
                    else result.CreateTriangularNetworkInterpolation(def.NetworkFile, def.Sense == 0, def.Year, t[0], t[1]);
                }
                return result;
            }
            catch (Exception e)
            {
                // Any failure while loading the grid or network becomes a null result plus a
                // message, which the caller turns into code 2.
                errorMsg = e.Message;
                return null;
            }
        }

        private void Interpolate(dortavel.geodesy.dll.Transint pointInterpolation, int i, double[] result, List<object[]> warningList)
        {
            // Warnings name the point by its id, or by its object id when the id is null.
            string name = _ids[i] != null ? _ids[i].ToString() : _objectIds[i].ToString();
            double e = result[0], n = result[1];
            try
            {
                double[] deltas;
                pointInterpolation.InterpolatePoint(ref e, ref n, out deltas);
                result[0] = e;
                result[1] = n;
                // A non-null deltas means the point lay outside the area and was shifted. The
                // shift is reported, but the point is still returned.
                if (deltas != null)
                {
                    warningList.Add(new object[] { _objectIds[i], "Point " + name + " outside the interpolation area: translated by " + deltas[0].ToString("0.000", _culture) + " / " + deltas[1].ToString("0.000", _culture) + " m" });
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // The exception is thrown before result is written, so the point keeps its
                // transformed coordinates without any correction.
                warningList.Add(new object[] { _objectIds[i], "Point " + name + " outside the interpolation area: not interpolated" });
            }
        }

        /// <summary>
        /// The support points of the dataset (or, when it lists none, all points common to both
        /// files) with their coordinates. Points missing in a file are left out and named in
        /// problems.
        /// </summary>
        private List<SupportPoint> LoadSupportPoints(List<string> problems)
        {
            List<SupportPoint> result = new List<SupportPoint>();
            CoordinatesFile local, global;
            try
            {
                local = new CoordinatesFile(_definition.InputPointsFile);
                global = new CoordinatesFile(_definition.OutputPointsFile);
            }
            catch (Exception e)
            {
                problems.Add("Support points file not readable: " + e.Message);
                // Returning an empty list makes ComputeTransformation fail with code 2, since at
                // least one active point is always required.
                return result;
            }
            List<TransintDefinition.SupportPoint> listed = _definition.SupportPoints;
            if (listed == null)
            {
                // Without a list, every name in the local file becomes an active support point, in
                // file order.
                listed = new List<TransintDefinition.SupportPoint>();
                foreach (string name in local.Names)
                {
                    listed.Add(new TransintDefinition.SupportPoint { Name = name, Active = true });
                }
            }
            // With input error 0.003 and output error 0.004 the default is 0.005 m.
            double sigmaDefault = Math.Sqrt(_definition.InputMeanError * _definition.InputMeanError + _definition.OutputMeanError * _definition.OutputMeanError);
            foreach (TransintDefinition.SupportPoint sp in listed)
            {
                SupportPoint p = new SupportPoint { Name = sp.Name, Active = sp.Active, Local = local.GetPoint(sp.Name), Global = global.GetPoint(sp.Name) };
                if (p.Local == null || p.Global == null)
                {
                    // Points missing from a file are reported only when the dataset lists them
                    // explicitly; otherwise they are skipped silently.
                    if (_definition.SupportPoints != null)
                    {
                        problems.Add("Support point " + sp.Name + " not found in the " + (p.Local == null ? "local" : "global") + " coordinates file");
                    }
                    continue;
                }
                p.Sigma = Math.Sqrt(sp.InputMeanError * sp.InputMeanError + sp.OutputMeanError * sp.OutputMeanError);
                // A non-positive per-point error falls back to the dataset default, or to 0.01 m
                // when that default is also not positive.
                if (p.Sigma <= 0) p.Sigma = sigmaDefault > 0 ? sigmaDefault : 0.01;
                result.Add(p);
            }
            return result;
        }

        private static double[] Centre(List<double[]> points)
        {
            double[] c = new double[2];
            foreach (double[] p in points)
            {
                // Each term is divided by the count as it is added. An empty list yields (0, 0).
                c[0] += p[0] / points.Count;
                c[1] += p[1] / points.Count;
            }
            return c;
        }

        private static double Norm(double[] v)
        {
            // Planar length of a residual, using E and N only.
            return Math.Sqrt(v[0] * v[0] + v[1] * v[1]);
        }
    }
}
