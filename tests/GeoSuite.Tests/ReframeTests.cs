/*
 * Runs ReframeTransformer between Swiss planimetric and altimetric frames on single points and
 * checks the coordinates, the warning types and the additional information it returns. Each case
 * goes through Run, which builds a transformer from the settings, adds every ExecutionWarning to
 * the caller's list and executes one point. A test keeps one list across all its runs, so an
 * assertion on it also counts the warnings of the earlier runs. DetectPlanimetricFrame is tested
 * on its own from coordinate pairs.
 */
using System;
using System.Collections.Generic;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.magnetic;
using Xunit;

namespace GeoSuite.Tests
{
    // The grid files under src/dortavel/geodesy/data/datasets are made up: LV95 = LV03 + 2000000/1000000, plain height grids.
    public class ReframeTests
    {
        /// <summary>
        /// Run only appends to the warnings list and never clears it, and info is whatever Execute
        /// hands out for this one point.
        /// </summary>
        private static Point Run(ReframeSettings settings, Point input, List<MessageType> warnings, out object info)
        {
            ReframeTransformer transformer = new ReframeTransformer(settings);
            transformer.ExecutionWarning += (s, e) => warnings.Add(e.WarningType);
            Point output;
            transformer.Execute(input, 1, false, out output, out info);
            return output;
        }

        [Fact]
        public void Lv03ToLv95AndBackToCivil()
        {
            var warnings = new List<MessageType>();
            object info;
            // With the made-up grids, 600000/200000 in LV03 military becomes 2600000/1200000, and
            // the height stays at 500.
            Point p = Run(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95 }, new Point("A1", 600000, 200000, 500), warnings, out info);
            Assert.Equal("A1", p.Id);
            Assert.Equal(2600000.0, p.E, 3);
            Assert.Equal(1200000.0, p.N, 3);
            Assert.Equal(500.0, p.H, 6);
            // Going from LV95 back to LV03 civil gives 0/0, so the civil origin lies at the
            // military point 600000/200000.
            p = Run(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C }, p, warnings, out info);
            Assert.Equal(0.0, p.E, 3);
            Assert.Equal(0.0, p.N, 3);
            Assert.Empty(warnings);
            // outside the triangle network only the false origin changes, and a warning says so
            p = Run(new ReframeSettings(), new Point(900000, 200000), warnings, out info);
            Assert.Equal(2900000.0, p.E, 3);
            // Nothing was warned in the two earlier runs, so this single ValueOutOfBounds comes
            // from the point at E 900000.
            Assert.Equal(new List<MessageType> { MessageType.ValueOutOfBounds }, warnings);
        }

        [Fact]
        public void HeightsThroughHtransAndGeoids()
        {
            var warnings = new List<MessageType>();
            object info;
            // HTRANS: h + norm - korrektur - bougan * h / 980000 = 500 + 0.25 - 0.125 + 0.05
            var settings = new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95 };
            Point p = Run(settings, new Point(2600000, 1200000, 500), warnings, out info);
            // The same list is used, so the trace shows the sum 500.175. Info is null because this
            // output is LHN95 and not ellipsoidal.
            Assert.Equal(500.175, p.H, 6);
            Assert.Null(info);
            // LHN95 -> CHGeo98 heights through the ellipsoid (CHGeo2004 2.5 m, CHGeo98 2.375 m)
            settings = new ReframeSettings { InputAltFrame = ReframeSettings.AltimetricFrame.LHN95, OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98 };
            // 500.175 + 2.5 − 2.375 = 500.3: the height goes up to the ellipsoid with one geoid
            // and comes down with the other.
            p = Run(settings, new Point(600000, 200000, 500.175), warnings, out info);
            Assert.Equal(500.3, p.H, 6);
            // to ellipsoidal heights the geoid undulation comes back as additional information
            settings = new ReframeSettings { InputAltFrame = ReframeSettings.AltimetricFrame.LHN95, OutputAltFrame = ReframeSettings.AltimetricFrame.Ellipsoidal };
            p = Run(settings, new Point(600000, 200000, 500), warnings, out info);
            Assert.Equal(502.5, p.H, 6);
            // The second element equals the 2.5 m added to the height. The string is compared as
            // it stands.
            Assert.Equal(new object[] { " 04R", 2.5 }, (object[])info);
            // LV03 military to civil with a height change: the civil origin is taken off too
            p = Run(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C, OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95 }, new Point(600000, 200000, 500), warnings, out info);
            Assert.Equal(0.0, p.E, 3);
            Assert.Equal(0.0, p.N, 3);
            Assert.Equal(500.175, p.H, 6);
            Assert.Empty(warnings);
            // outside both the network and the height grids: one warning for each
            p = Run(settings, new Point(950000, 200000, 500), warnings, out info);
            Assert.Equal(new List<MessageType> { MessageType.ValueOutOfBounds, MessageType.ValueOutOfBounds }, warnings);
        }

        [Fact]
        public void Lv95ToUtm32()
        {
            var warnings = new List<MessageType>();
            object info;
            Point p = Run(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.UTM32 }, new Point(2600000, 1200000, 500), warnings, out info);
            Assert.InRange(p.E, 381000.0, 382000.0);
            Assert.InRange(p.N, 5200000.0, 5202000.0);
            // WGS84 XYZ without height transformation keeps its geocentric Z
            p = Run(new ReframeSettings { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84, OutputAltFrame = ReframeSettings.AltimetricFrame.LN02 }, new Point(2600000, 1200000, 500), warnings, out info);
            Assert.InRange(p.H, 4600000.0, 4700000.0);
            Assert.Empty(warnings);
        }

        [Fact]
        public void DetectPlanimetricFrame()
        {
            Assert.Equal(ReframeSettings.PlanimetricFrame.LV95, ReframeTransformer.DetectPlanimetricFrame(2600000, 1200000));
            Assert.Equal(ReframeSettings.PlanimetricFrame.LV03_M, ReframeTransformer.DetectPlanimetricFrame(600000, 200000));
            Assert.Equal(ReframeSettings.PlanimetricFrame.ETRF93_D, ReframeTransformer.DetectPlanimetricFrame(7.44, 46.95));
            Assert.Equal(ReframeSettings.PlanimetricFrame.ETRF93, ReframeTransformer.DetectPlanimetricFrame(4325000, 570000));
            Assert.Equal(ReframeSettings.PlanimetricFrame.UTM32, ReframeTransformer.DetectPlanimetricFrame(381000, 5200000));
            Assert.Equal(ReframeSettings.PlanimetricFrame.LV03_C, ReframeTransformer.DetectPlanimetricFrame(0, 0));
            // Assert.Throws matches Exception exactly, so a pair that fits no frame must raise
            // that type itself and not a subclass.
            Assert.Throws<Exception>(() => ReframeTransformer.DetectPlanimetricFrame(50000000, 50000000));
        }
    }
}
