using System;
using dortavel.geodesy.transint.transformation;

namespace dortavel.geodesy.dll
{
    /// <summary>Interpolation function of a grid (the grid's own one takes precedence).</summary>
    public enum GridInterpolationFunction { Unspecified, Bilinear, Biquadratic, Bicubic }

    /// <summary>
    /// Point by point interpolation through a grid file or a FINELTRA triangular network. Points
    /// outside get the translation given for them, or are refused when there is none.
    /// </summary>
    public class Transint
    {
        private InterpolationGridSet _grid;
        private GridInterpolationFunction _function;
        private FineltraDataset _network;
        private bool _forward;
        private double[] _outsideTranslation;

        public void CreateGridInterpolation(string gridFile, GridInterpolationFunction function)
        {
            _network = null;
            _outsideTranslation = null;
            _grid = new InterpolationGridSet();
            _grid.ReadFromBinaryFile(gridFile);
            _function = function;
        }

        public void CreateGridInterpolation(string gridFile, GridInterpolationFunction function, double translationE, double translationN)
        {
            CreateGridInterpolation(gridFile, function);
            _outsideTranslation = new double[] { translationE, translationN };
        }

        /// <summary>The network at the given year (0 for now), from system 1 to 2 when forward.</summary>
        public void CreateTriangularNetworkInterpolation(string networkFile, bool forward, int year)
        {
            _grid = null;
            _outsideTranslation = null;
            FineltraDataset network = new FineltraDataset();
            string error;
            network.ReadFromFile(networkFile, year, out error);
            if (error != null)
            {
                throw new System.IO.FileLoadException(error);
            }
            _network = network;
            _forward = forward;
        }

        public void CreateTriangularNetworkInterpolation(string networkFile, bool forward, int year, double translationE, double translationN)
        {
            CreateTriangularNetworkInterpolation(networkFile, forward, year);
            _outsideTranslation = new double[] { translationE, translationN };
        }

        /// <summary>
        /// Interpolates a point in place. deltas is null when the grid or network covered it, else
        /// the translation applied. A point outside without translation throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InterpolatePoint(ref double x, ref double y, out double[] deltas)
        {
            deltas = null;
            if (_grid != null)
            {
                double[] correction = _grid.Interpolate(x, y, (int)_function);
                if (correction != null)
                {
                    x += correction[0];
                    y += correction[1];
                    return;
                }
            }
            else if (_network == null)
            {
                throw new InvalidOperationException("No grid or triangular network loaded");
            }
            else if (_network.Transform(ref x, ref y, _forward))
            {
                return;
            }
            if (_outsideTranslation == null)
            {
                throw new ArgumentOutOfRangeException("x", "Point outside the interpolation area");
            }
            deltas = (double[])_outsideTranslation.Clone();
            x += deltas[0];
            y += deltas[1];
        }
    }
}
