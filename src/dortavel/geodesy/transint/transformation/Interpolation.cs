using System;
using System.Collections.Generic;

namespace dortavel.geodesy.transint.transformation
{
    /// <summary>
    /// Interpolation of the residuals (dE, dN) known at the support points: the correction of a
    /// point is a weighted mean of them. A point on a support point gets its residual exactly.
    /// </summary>
    public abstract class Interpolation
    {
        protected readonly double[][] _positions;
        protected readonly double[][] _values;

        protected Interpolation(IList<double[]> positions, IList<double[]> values)
        {
            if (positions.Count == 0)
            {
                throw new ArgumentException("The interpolation needs at least one support point");
            }
            _positions = new List<double[]>(positions).ToArray();
            _values = new List<double[]>(values).ToArray();
        }

        /// <summary>Correction (dE, dN) at a point.</summary>
        public abstract double[] Correction(double e, double n);

        protected double Distance(int i, double e, double n)
        {
            double de = _positions[i][0] - e, dn = _positions[i][1] - n;
            return Math.Sqrt(de * de + dn * dn);
        }

        /// <summary>Indices of the support points by increasing distance, at most count of them.</summary>
        protected int[] Nearest(double e, double n, int count, int exclude)
        {
            List<int> order = new List<int>();
            for (int i = 0; i < _positions.Length; i++)
            {
                if (i != exclude) order.Add(i);
            }
            double[] d = new double[_positions.Length];
            for (int i = 0; i < d.Length; i++) d[i] = Distance(i, e, n);
            order.Sort((a, b) => d[a].CompareTo(d[b]));
            return order.GetRange(0, Math.Min(count, order.Count)).ToArray();
        }

        /// <summary>Weighted mean of value vectors; null when all weights are 0.</summary>
        protected static double[] Mean(IList<double[]> values, IList<double> weights)
        {
            double[] sum = new double[2];
            double total = 0;
            for (int i = 0; i < values.Count; i++)
            {
                sum[0] += weights[i] * values[i][0];
                sum[1] += weights[i] * values[i][1];
                total += weights[i];
            }
            return total > 0 ? new double[] { sum[0] / total, sum[1] / total } : null;
        }
    }

    /// <summary>
    /// TRANSINT weighting: the residuals are averaged with the weights 1/d^p. With a correlation
    /// length d0 the weight of each support point is shared with the points correlated to it
    /// (correlation exp(-(d/d0)²)), so that a cluster of support points counts about as much as a
    /// single one. The search radius then limits the points used, but never below the minimal
    /// number of nearest support points.
    /// </summary>
    public class WeightedMean : Interpolation
    {
        private readonly double _power;
        private readonly double _d0;
        private readonly double _radius;
        private readonly int _minPoints;
        private double[] _globalCorrelation;

        public WeightedMean(IList<double[]> positions, IList<double[]> values, double power, double d0, double radius, int minPoints)
            : base(positions, values)
        {
            _power = power;
            _d0 = d0;
            _radius = d0 > 0 ? radius : 0;
            _minPoints = minPoints;
            if (_d0 > 0 && _radius <= 0)
            {
                _globalCorrelation = CorrelationSums(Range(_positions.Length));
            }
        }

        public override double[] Correction(double e, double n)
        {
            List<int> used = new List<int>();
            for (int i = 0; i < _positions.Length; i++)
            {
                if (Distance(i, e, n) < 1e-9) return (double[])_values[i].Clone();
                if (_radius <= 0 || Distance(i, e, n) <= _radius) used.Add(i);
            }
            if (used.Count < _minPoints)
            {
                used = new List<int>(Nearest(e, n, _minPoints, -1));
            }
            double[] correlation = _d0 <= 0 ? null : (_globalCorrelation ?? CorrelationSums(used.ToArray()));
            List<double[]> values = new List<double[]>();
            List<double> weights = new List<double>();
            for (int k = 0; k < used.Count; k++)
            {
                int i = used[k];
                values.Add(_values[i]);
                weights.Add(Math.Pow(Distance(i, e, n), -_power) / (correlation == null ? 1 : correlation[_globalCorrelation != null ? i : k]));
            }
            return Mean(values, weights) ?? new double[2];
        }

        private double[] CorrelationSums(int[] points)
        {
            double[] sums = new double[points.Length];
            for (int a = 0; a < points.Length; a++)
            {
                for (int b = 0; b < points.Length; b++)
                {
                    double d = Distance(points[b], _positions[points[a]][0], _positions[points[a]][1]);
                    sums[a] += Math.Exp(-(d / _d0) * (d / _d0));
                }
            }
            return sums;
        }

        private static int[] Range(int count)
        {
            int[] r = new int[count];
            for (int i = 0; i < count; i++) r[i] = i;
            return r;
        }
    }
}
