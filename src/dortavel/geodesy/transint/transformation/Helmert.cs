using System;
using System.Collections.Generic;

namespace dortavel.geodesy.transint.transformation
{
    /// <summary>
    /// Planimetric transformation between a local (input) and a global (output) system, both
    /// reduced to their origins: g = G0 + M (l - L0) + t. With 2 parameters M is the identity, with
    /// 3 a rotation, with 4 a rotation and a scale (Helmert), with 6 a rotation and a scale for
    /// each axis (affine). Rotations are in gon (counter-clockwise from E towards N), scales in
    /// mm/km. The parameters are fixed or estimated by weighted least squares, optionally made
    /// robust by reweighting the points whose residual exceeds the robust coefficient times their
    /// a priori mean error.
    /// </summary>
    public class Helmert
    {
        private readonly int _count;
        private readonly double[] _inputOrigin;
        private readonly double[] _outputOrigin;
        // unknowns: 2 (tE, tN), 3 (w, tE, tN), 4 (a, b, tE, tN), 6 (a11, a12, a21, a22, tE, tN)
        private double[] _p;

        public double[] InputOrigin { get { return _inputOrigin; } }
        public double[] OutputOrigin { get { return _outputOrigin; } }
        /// <summary>A posteriori standard deviation of unit weight (0 without redundancy).</summary>
        public double Sigma0 { get; private set; }
        /// <summary>Factor (0 to 1) the robust estimation applied to each point's weight.</summary>
        public double[] RobustFactors { get; private set; }

        public Helmert(int parametersCount, double[] inputOrigin, double[] outputOrigin)
        {
            if (parametersCount != 2 && parametersCount != 3 && parametersCount != 4 && parametersCount != 6)
            {
                throw new ArgumentException("Number of parameters must be 2, 3, 4 or 6");
            }
            _count = parametersCount;
            _inputOrigin = inputOrigin;
            _outputOrigin = outputOrigin;
            _p = new double[parametersCount];
            double[][] m = new double[][] { new double[] { 1, 0 }, new double[] { 0, 1 } };
            SetMatrix(m);
        }

        /// <summary>
        /// A transformation with given translations [m], rotations [gon] and scales [mm/km]
        /// (the second rotation and scale are used by the affine transformation only).
        /// </summary>
        public Helmert(int parametersCount, double[] inputOrigin, double[] outputOrigin, double[] translations, double[] rotations, double[] scales)
            : this(parametersCount, inputOrigin, outputOrigin)
        {
            double w1 = rotations[0] * Math.PI / 200, w2 = (parametersCount == 6 ? rotations[1] : rotations[0]) * Math.PI / 200;
            double m1 = 1 + scales[0] / 1e6, m2 = 1 + (parametersCount == 6 ? scales[1] : scales[0]) / 1e6;
            if (parametersCount < 4)
            {
                m1 = m2 = 1;
            }
            if (parametersCount == 3)
            {
                _p[0] = w1;
            }
            else
            {
                SetMatrix(new double[][] { new double[] { m1 * Math.Cos(w1), -m2 * Math.Sin(w2) }, new double[] { m1 * Math.Sin(w1), m2 * Math.Cos(w2) } });
            }
            _p[_count - 2] = translations[0];
            _p[_count - 1] = translations[1];
        }

        public double[] Translations { get { return new double[] { _p[_count - 2], _p[_count - 1] }; } }

        /// <summary>Rotation of the E axis and of the N axis [gon].</summary>
        public double[] Rotations
        {
            get
            {
                double[][] m = Matrix();
                return new double[] { Math.Atan2(m[1][0], m[0][0]) * 200 / Math.PI, Math.Atan2(-m[0][1], m[1][1]) * 200 / Math.PI };
            }
        }

        /// <summary>Scale of the E axis and of the N axis [mm/km].</summary>
        public double[] Scales
        {
            get
            {
                double[][] m = Matrix();
                return new double[] { (Math.Sqrt(m[0][0] * m[0][0] + m[1][0] * m[1][0]) - 1) * 1e6, (Math.Sqrt(m[0][1] * m[0][1] + m[1][1] * m[1][1]) - 1) * 1e6 };
            }
        }

        public void Apply(double e, double n, out double eOut, out double nOut)
        {
            double[][] m = Matrix();
            double x = e - _inputOrigin[0], y = n - _inputOrigin[1];
            eOut = _outputOrigin[0] + m[0][0] * x + m[0][1] * y + _p[_count - 2];
            nOut = _outputOrigin[1] + m[1][0] * x + m[1][1] * y + _p[_count - 1];
        }

        /// <summary>
        /// Estimates the parameters from the local and global coordinates (E, N) of the support
        /// points, weighted by 1/mean error². A robust coefficient above 0 reweights iteratively
        /// (Huber): a point whose residual exceeds that many mean errors keeps the weight share
        /// coefficient / (residual / mean error).
        /// </summary>
        public void Fit(IList<double[]> local, IList<double[]> global, double[] weights, double robust)
        {
            int n = local.Count;
            if (2 * n < _count)
            {
                throw new ArgumentException("Not enough support points for " + _count + " parameters");
            }
            double[] factors = new double[n];
            for (int i = 0; i < n; i++)
            {
                factors[i] = 1;
            }
            for (int iteration = 0; iteration < 50; iteration++)
            {
                double[] w = new double[n];
                for (int i = 0; i < n; i++)
                {
                    w[i] = weights[i] * factors[i];
                }
                Estimate(local, global, w);
                if (robust <= 0)
                {
                    break;
                }
                double change = 0;
                for (int i = 0; i < n; i++)
                {
                    double ge, gn;
                    Apply(local[i][0], local[i][1], out ge, out gn);
                    double r = Math.Sqrt(((global[i][0] - ge) * (global[i][0] - ge) + (global[i][1] - gn) * (global[i][1] - gn)) * weights[i]);
                    double f = r > robust ? robust / r : 1;
                    change = Math.Max(change, Math.Abs(f - factors[i]));
                    factors[i] = f;
                }
                if (change < 1e-6)
                {
                    break;
                }
            }
            RobustFactors = factors;
        }

        /// <summary>Gauss-Newton; the linear models converge in the first step.</summary>
        private void Estimate(IList<double[]> local, IList<double[]> global, double[] w)
        {
            int n = local.Count;
            double vtpv = 0;
            for (int iteration = 0; iteration < 20; iteration++)
            {
                double[,] normal = new double[_count, _count];
                double[] rhs = new double[_count];
                vtpv = 0;
                for (int i = 0; i < n; i++)
                {
                    double[][] rows = Jacobian(local[i][0] - _inputOrigin[0], local[i][1] - _inputOrigin[1]);
                    double ge, gn;
                    Apply(local[i][0], local[i][1], out ge, out gn);
                    double[] v = new double[] { global[i][0] - ge, global[i][1] - gn };
                    for (int k = 0; k < 2; k++)
                    {
                        vtpv += w[i] * v[k] * v[k];
                        for (int a = 0; a < _count; a++)
                        {
                            rhs[a] += w[i] * rows[k][a] * v[k];
                            for (int b = 0; b < _count; b++)
                            {
                                normal[a, b] += w[i] * rows[k][a] * rows[k][b];
                            }
                        }
                    }
                }
                double[] delta = Solve(normal, rhs);
                double size = 0;
                for (int a = 0; a < _count; a++)
                {
                    _p[a] += delta[a];
                    size = Math.Max(size, Math.Abs(delta[a]));
                }
                if (size < 1e-12 || _count != 3)
                {
                    break;
                }
            }
            int redundancy = 0;
            foreach (double wi in w)
            {
                redundancy += wi > 0 ? 2 : 0;
            }
            redundancy -= _count;
            Sigma0 = redundancy > 0 ? Math.Sqrt(Residual(local, global, w) / redundancy) : 0;
        }

        private double Residual(IList<double[]> local, IList<double[]> global, double[] w)
        {
            double sum = 0;
            for (int i = 0; i < local.Count; i++)
            {
                double ge, gn;
                Apply(local[i][0], local[i][1], out ge, out gn);
                sum += w[i] * ((global[i][0] - ge) * (global[i][0] - ge) + (global[i][1] - gn) * (global[i][1] - gn));
            }
            return sum;
        }

        /// <summary>Derivatives of E and N by the unknowns at a reduced local point.</summary>
        private double[][] Jacobian(double x, double y)
        {
            switch (_count)
            {
                case 2:
                    return new double[][] { new double[] { 1, 0 }, new double[] { 0, 1 } };
                case 3:
                    double c = Math.Cos(_p[0]), s = Math.Sin(_p[0]);
                    return new double[][] { new double[] { -s * x - c * y, 1, 0 }, new double[] { c * x - s * y, 0, 1 } };
                case 4:
                    return new double[][] { new double[] { x, -y, 1, 0 }, new double[] { y, x, 0, 1 } };
                default:
                    return new double[][] { new double[] { x, y, 0, 0, 1, 0 }, new double[] { 0, 0, x, y, 0, 1 } };
            }
        }

        private double[][] Matrix()
        {
            switch (_count)
            {
                case 2:
                    return new double[][] { new double[] { 1, 0 }, new double[] { 0, 1 } };
                case 3:
                    return new double[][] { new double[] { Math.Cos(_p[0]), -Math.Sin(_p[0]) }, new double[] { Math.Sin(_p[0]), Math.Cos(_p[0]) } };
                case 4:
                    return new double[][] { new double[] { _p[0], -_p[1] }, new double[] { _p[1], _p[0] } };
                default:
                    return new double[][] { new double[] { _p[0], _p[1] }, new double[] { _p[2], _p[3] } };
            }
        }

        private void SetMatrix(double[][] m)
        {
            if (_count == 4)
            {
                _p[0] = m[0][0];
                _p[1] = m[1][0];
            }
            else if (_count == 6)
            {
                _p[0] = m[0][0];
                _p[1] = m[0][1];
                _p[2] = m[1][0];
                _p[3] = m[1][1];
            }
        }

        /// <summary>
        /// Solves a small symmetric system by Gaussian elimination with partial pivoting. A
        /// singular system (e.g. all support points in one place) throws.
        /// </summary>
        internal static double[] Solve(double[,] a, double[] b)
        {
            int n = b.Length;
            double[,] m = (double[,])a.Clone();
            double[] x = (double[])b.Clone();
            double scale = 0;
            for (int i = 0; i < n; i++)
            {
                scale = Math.Max(scale, Math.Abs(m[i, i]));
            }
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < n; r++)
                {
                    if (Math.Abs(m[r, col]) > Math.Abs(m[pivot, col])) pivot = r;
                }
                if (Math.Abs(m[pivot, col]) <= scale * 1e-14)
                {
                    throw new ArithmeticException("Singular system: the support points do not determine the parameters");
                }
                for (int k = 0; k < n; k++)
                {
                    double tmp = m[col, k]; m[col, k] = m[pivot, k]; m[pivot, k] = tmp;
                }
                double t = x[col]; x[col] = x[pivot]; x[pivot] = t;
                for (int r = col + 1; r < n; r++)
                {
                    double f = m[r, col] / m[col, col];
                    for (int k = col; k < n; k++) m[r, k] -= f * m[col, k];
                    x[r] -= f * x[col];
                }
            }
            for (int r = n - 1; r >= 0; r--)
            {
                for (int k = r + 1; k < n; k++) x[r] -= m[r, k] * x[k];
                x[r] /= m[r, r];
            }
            return x;
        }
    }
}
