/*
 * Computes plane surveying quantities on easting/northing points, with azimuths in gon measured
 * clockwise from north over a 400-gon circle. GetAzimuth turns a coordinate difference into a
 * counterclockwise radian angle and hands it to AngleMathRadToTopoGrad. StakeOutPoint goes the
 * other way and places a point at a given azimuth and distance. ProjectPointsOnLine chains these
 * to rotate and shift a reference line, drop points perpendicularly onto it, and collect DrawLine
 * construction lines.
 */
namespace dortavel.geodesy.geosuite.topometric
{
    using System;
    using System.Collections.Generic;
    using dortavel.geodesy.drawing;
    using dortavel.geodesy.geosuite.transformer;

    internal class BaseCalculations
    {
        /// <summary>
        /// Returns gon in [0, 400). For example, a difference of (1, 1) gives atan(1) = π/4, which
        /// becomes 50 gon, and (-1, 1) gives π − π/4 = 3π/4, which becomes 350 gon. Identical
        /// points keep 0 rad and so yield 100 gon.
        /// </summary>
        internal static double GetAzimuth(Point pt1, Point pt2)
        {
            double deltaE = pt2.E - pt1.E;
            double deltaN = pt2.N - pt1.N;

            double azimuthRad = 0.0;
            if (deltaE > 0.0)
            {
                azimuthRad = Math.Atan(deltaN / deltaE);
            }
            else if (deltaE == 0.0)
            {
                if (deltaN == 0.0)
                {
                    azimuthRad = 0.0;
                }
                else
                {
                    azimuthRad = (Math.PI / 2.0) / Math.Sign(deltaN);
                }
            }
            else
            {
                if (deltaN == 0.0)
                {
                    azimuthRad = Math.PI;
                }
                else
                {
                    azimuthRad = Math.PI + Math.Atan(deltaN / deltaE);
                }
            }

            return AngleMathRadToTopoGrad(azimuthRad);
        }

        internal static double GetDistance(Point pt1, Point pt2)
        {
            double deltaE = pt2.E - pt1.E;
            double deltaN = pt2.N - pt1.N;

            return Math.Sqrt(Math.Pow(deltaE, 2.0) + Math.Pow(deltaN, 2.0));
        }

        internal static Point StakeOutPoint(Point station, double azimuth, double distance)
        {
            azimuth = azimuth % 400.0;

            // Sine feeds the easting and cosine the northing because the azimuth runs clockwise
            // from north, so 100 gon at distance 10 moves 10 east. A negative azimuth keeps its
            // sign under %, which sin and cos accept.
            double E = station.E + (distance * Math.Sin(azimuth * Math.PI / 200));
            double N = station.N + (distance * Math.Cos(azimuth * Math.PI / 200));

            return new Point(E, N);
        }

        private static double AngleTopoGradToMathRad(double angle)
        {
            if (angle <= 100)
            {
                angle = (Math.PI / 2.0) - (angle * (Math.PI / 200.0));
            }
            else
            {
                angle = (Math.PI * 2.0) - ((angle * (Math.PI / 200.0)) - (Math.PI / 2.0));
            }

            return angle;
        }

        /// <summary>
        /// Grads up to 100 map to 100 − g and the rest to 500 − g. So east (0) becomes 100 gon,
        /// north (100) becomes 0, south (−100) becomes 200 and west (200) becomes 300.
        /// </summary>
        private static double AngleMathRadToTopoGrad(double angle)
        {
            angle = angle * 200.0 / Math.PI;

            if (angle <= 100)
            {
                angle = 100 - angle;
            }
            else
            {
                angle = 400 - (angle - 100);
            }

            return angle;
        }

        /// <summary>
        /// Returns the feet in the order of projPt, and an empty projPt yields an empty array.
        /// constrLines gets the rotated line, the shifted line, one perpendicular per point and up
        /// to two end extensions, in that order, each only when it applies.
        /// </summary>
        internal static Point[] ProjectPointsOnLine(Point linePt1, Point linePt2,
            double rotationAtPt1, double lineParallelDisplacement, Point[] projPt, out List<DrawLine> constrLines)
        {
            // first we calculate the azimuth and length of the original line
            double lineAzimuth = GetAzimuth(linePt1, linePt2);
            double lineLength = GetDistance(linePt1, linePt2);
            double transversalBearingAngle = 0.0;

            constrLines = new List<DrawLine>();

            // Rotates by a gon value about linePt1, and linePt2 is restaked at the original
            // length. The summed azimuth may exceed 400 until StakeOutPoint reduces it.
            if (rotationAtPt1 != 0.0)
            {
                // apply the rotation
                lineAzimuth += rotationAtPt1;
                linePt2 = StakeOutPoint(linePt1, lineAzimuth, lineLength);
                constrLines.Add(new DrawLine(0, null, linePt1.E, linePt1.N, 0.0, linePt2.E, linePt2.N, 0.0));
            }

            if (lineParallelDisplacement != 0.0)
            {
                transversalBearingAngle = lineAzimuth;

                // Both ends move at a right angle to the possibly rotated line, negative values to
                // its left and positive to its right.
                if (lineParallelDisplacement < 0.0)
                {
                    transversalBearingAngle -= 100.0;
                }
                else
                {
                    transversalBearingAngle += 100.0;
                }

                linePt1 = StakeOutPoint(linePt1, transversalBearingAngle, Math.Abs(lineParallelDisplacement));
                linePt2 = StakeOutPoint(linePt2, transversalBearingAngle, Math.Abs(lineParallelDisplacement));
                constrLines.Add(new DrawLine(0, null, linePt1.E, linePt1.N, 0.0, linePt2.E, linePt2.N, 0.0));
            }

            transversalBearingAngle = lineAzimuth + 100.0;

            List<Point> projPtLines = new List<Point>();
            Point minSideDirBorder1 = null;
            Point minSideDirBorder2 = null;

            for (int i = 0; i < projPt.Length; i++)
            {
                // Only the azimuth toward this helper point is used, to give the perpendicular's
                // direction through projPt.
                Point pt2 = StakeOutPoint(projPt[i], transversalBearingAngle, 20.0);
                
                // Alpha at linePt1, beta at projPt and gamma at the foot sum to 200 gon, and the
                // law of sines then gives the distance from linePt1 to the foot. Example: for line
                // (0,0)-(10,0) and point (3,4), alpha is −59.03, beta is −40.97 and gamma is 300,
                // so lenA = 5·(−0.6)/(−1) = 3 and the foot is (3,0).
                double angleAlpha = GetAzimuth(linePt1, projPt[i]) - GetAzimuth(linePt1, linePt2);
                double angleBeta = GetAzimuth(projPt[i], pt2) - GetAzimuth(projPt[i], linePt1);
                double angleGamma = 200.0 - angleAlpha - angleBeta;
                
                double lenA = GetDistance(linePt1, projPt[i]) * Math.Sin(angleBeta * Math.PI / 200.0) / Math.Sin(angleGamma * Math.PI / 200.0);

                double bearing = GetAzimuth(linePt1, linePt2);
                
                Point pt3 = StakeOutPoint(linePt1, bearing, lenA);
                
                projPtLines.Add(pt3);

                constrLines.Add(new DrawLine(0, null, projPt[i].E, projPt[i].N, 0.0, pt3.E, pt3.N, 0.0));

                // A foot outside the line's reported extents is assigned to the nearer end, and
                // for each end the foot farthest from it is kept.
                if (!(new DrawLine(0, null, linePt1.E, linePt1.N, 0.0, linePt2.E, linePt2.N, 0.0).GetExtents().Contains(pt3.ToPointF())))
                {
                    double dist1 = BaseCalculations.GetDistance(pt3, linePt1);
                    double dist2 = BaseCalculations.GetDistance(pt3, linePt2);

                    if (dist1 < dist2)
                    {
                        if (minSideDirBorder1 == null)
                        {
                            minSideDirBorder1 = pt3;
                        }
                        else
                        {
                            if (dist1 > BaseCalculations.GetDistance(minSideDirBorder1, linePt1))
                            {
                                minSideDirBorder1 = pt3;
                            }
                        }
                    }
                    else
                    {
                        if (minSideDirBorder2 == null)
                        {
                            minSideDirBorder2 = pt3;
                        }
                        else
                        {
                            if (dist2 > BaseCalculations.GetDistance(minSideDirBorder2, linePt2))
                            {
                                minSideDirBorder2 = pt3;
                            }
                        }
                    }
                }
            }
            
            // The extension joins each end to its farthest outside foot, so the drawn lines reach
            // every projected point.
            if (minSideDirBorder1 != null)
            {
                constrLines.Add(new DrawLine(0, null, minSideDirBorder1.E, minSideDirBorder1.N, 0.0, linePt1.E, linePt1.N, 0.0));
            }

            if (minSideDirBorder2 != null)
            {
                constrLines.Add(new DrawLine(0, null, minSideDirBorder2.E, minSideDirBorder2.N, 0.0, linePt2.E, linePt2.N, 0.0));
            }

            return projPtLines.ToArray();
        }
    }
}
