using System;
using System.Collections.Generic;

namespace dortavel.geodesy.transint.transformation
{
    /// <summary>
    /// Inverse distance weighting (Shepard). With a nodal function (0 constant, 1 linear, 2 fast
    /// linear, 3 quadratic) it is the modified method: each support point carries a local function
    /// fitted by least squares to its nq nearest neighbours (weighted by ((R-d)/(R d))², fast
    /// linear unweighted), and a point takes the mean of the functions of its nw nearest support
    /// points with the weights ((R-d)/(R d))², R just beyond the farthest of them. Empty nq or nw
    /// (0) take 13 and 19. Without a nodal function (-1) the residuals themselves are averaged
    /// with these weights over the support points within the given radius.
    /// </summary>
    public class Shepard : Interpolation
    {
        private readonly int _nodalFunction;
        private readonly int _nw;
        private readonly double _radius;
        // per support point and component: coefficients of dx, dy, dx², dx dy, dy²
        private readonly double[][][] _coefficients;

        public Shepard(IList<double[]> positions, IList<double[]> values, int nodalFunction, int nq, int nw, double radius)
            : base(positions, values)
        {
            _nodalFunction = nodalFunction;
            _nw = Math.Min(nw > 0 ? nw : 19, _positions.Length);
            _radius = radius;
            _coefficients = new double[_positions.Length][][];
            int unknowns = nodalFunction == 3 ? 5 : (nodalFunction == 1 || nodalFunction == 2 ? 2 : 0);
            for (int i = 0; i < _positions.Length; i++)
            {
                _coefficients[i] = new double[][] { new double[5], new double[5] };
                if (unknowns > 0)
                {
                    FitNodalFunction(i, nq > 0 ? nq : 13, unknowns);
                }
            }
        }

        public override double[] Correction(double e, double n)
        {
            int[] used;
            double r;
            if (_nodalFunction < 0)
            {
                used = Nearest(e, n, _positions.Length, -1);
                r = _radius;
            }
            else
            {
                used = Nearest(e, n, _nw, -1);
                r = Distance(used[used.Length - 1], e, n) * 1.0001 + 1e-9;
            }
            List<double[]> values = new List<double[]>();
            List<double> weights = new List<double>();
            foreach (int i in used)
            {
                double d = Distance(i, e, n);
                if (d < 1e-9) return NodalValue(i, e, n);
                if (d >= r) break;
                values.Add(NodalValue(i, e, n));
                weights.Add(Math.Pow((r - d) / (r * d), 2));
            }
            return Mean(values, weights) ?? new double[2];
        }

        private double[] NodalValue(int i, double e, double n)
        {
            double[] basis = Basis(e - _positions[i][0], n - _positions[i][1]);
            double[] result = (double[])_values[i].Clone();
            for (int c = 0; c < 2; c++)
            {
                for (int k = 0; k < 5; k++) result[c] += _coefficients[i][c][k] * basis[k];
            }
            return result;
        }

        private static double[] Basis(double dx, double dy)
        {
            return new double[] { dx, dy, dx * dx, dx * dy, dy * dy };
        }

        /// <summary>
        /// Least squares fit of the local function through the support point's own residual. Too
        /// few or badly placed neighbours leave it constant.
        /// </summary>
        private void FitNodalFunction(int i, int nq, int unknowns)
        {
            int[] neighbours = Nearest(_positions[i][0], _positions[i][1], nq, i);
            if (neighbours.Length < unknowns)
            {
                return;
            }
            double rq = Distance(neighbours[neighbours.Length - 1], _positions[i][0], _positions[i][1]) * 1.0001 + 1e-9;
            double[,] normal = new double[unknowns, unknowns];
            double[][] rhs = new double[][] { new double[unknowns], new double[unknowns] };
            foreach (int j in neighbours)
            {
                double d = Distance(j, _positions[i][0], _positions[i][1]);
                double w = _nodalFunction == 2 ? 1 : Math.Pow((rq - d) / (rq * d), 2);
                double[] basis = Basis(_positions[j][0] - _positions[i][0], _positions[j][1] - _positions[i][1]);
                for (int a = 0; a < unknowns; a++)
                {
                    for (int c = 0; c < 2; c++) rhs[c][a] += w * basis[a] * (_values[j][c] - _values[i][c]);
                    for (int b = 0; b < unknowns; b++) normal[a, b] += w * basis[a] * basis[b];
                }
            }
            try
            {
                for (int c = 0; c < 2; c++)
                {
                    Array.Copy(Helmert.Solve(normal, rhs[c]), _coefficients[i][c], unknowns);
                }
            }
            catch (ArithmeticException)
            {
                _coefficients[i] = new double[][] { new double[5], new double[5] };
            }
        }
    }
}
