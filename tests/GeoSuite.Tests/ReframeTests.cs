using System;
using dortavel.geodesy.magnetic;
using dortavel.geodesy.reframe;
using Xunit;

namespace GeoSuite.Tests
{
    // The grid files under 019_*/data/datasets are made up: LV95 = LV03 + 2000000/1000000, plain height grids.
    public class ReframeTests
    {
        [Fact]
        public void FineltraLv03ToLv95AndBackToCivil()
        {
            var rf = new Reframe();
            double e = 600000, n = 200000, h = 500;
            Assert.True(rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV03_Military, Reframe.PlanimetricFrame.LV95, Reframe.AltimetricFrame.LN02, Reframe.AltimetricFrame.LN02));
            Assert.Equal(2600000.0, e, 3);
            Assert.Equal(1200000.0, n, 3);
            Assert.True(rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV95, Reframe.PlanimetricFrame.LV03_Civil, Reframe.AltimetricFrame.LN02, Reframe.AltimetricFrame.LN02));
            Assert.Equal(0.0, e, 3);
            Assert.Equal(0.0, n, 3);
            // outside the triangle network only the false origin changes, and the call says so
            e = 900000; n = 200000;
            Assert.False(rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV03_Military, Reframe.PlanimetricFrame.LV95, Reframe.AltimetricFrame.LN02, Reframe.AltimetricFrame.LN02));
            Assert.Equal(2900000.0, e, 3);
        }

        [Fact]
        public void HeightsThroughHtransAndGeoids()
        {
            var rf = new Reframe();
            double e = 600000, n = 200000, h = 500;
            // HTRANS: h + norm - korrektur - bougan * h / 980000 = 500 + 0.25 - 0.125 + 0.05
            rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV03_Military, Reframe.PlanimetricFrame.LV03_Military, Reframe.AltimetricFrame.LN02, Reframe.AltimetricFrame.LHN95);
            Assert.Equal(500.175, h, 6);
            // the LV95 position is brought back to LV03 for the grids; CHGeo2004 2.5 m, CHGeo98 2.375 m
            e = 2600000; n = 1200000;
            rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV95, Reframe.PlanimetricFrame.LV95, Reframe.AltimetricFrame.LHN95, Reframe.AltimetricFrame.CHGeo98);
            Assert.Equal(500.3, h, 6);
            rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV95, Reframe.PlanimetricFrame.LV95, Reframe.AltimetricFrame.CHGeo98, Reframe.AltimetricFrame.LN02);
            Assert.Equal(500.0, h, 4);
            e = 950000; n = 200000;
            Assert.Throws<ArgumentOutOfRangeException>(() => rf.ComputeReframe(ref e, ref n, ref h, Reframe.PlanimetricFrame.LV03_Military, Reframe.PlanimetricFrame.LV03_Military, Reframe.AltimetricFrame.LN02, Reframe.AltimetricFrame.LHN95));
        }

        [Fact]
        public void MagneticDeclinationWithinItsEpochs()
        {
            var md = new MagneticDeclination();
            bool uncertain;
            var r = md.computeDeclination(600000, 200000, new DateTime(2020, 1, 1), true, out uncertain);
            Assert.Equal(2.53, r.D, 2);
            Assert.False(uncertain);
            Assert.Throws<IndexOutOfRangeException>(() => md.computeDeclination(600000, 200000, new DateTime(2030, 1, 1), true, out uncertain));
        }
    }
}
