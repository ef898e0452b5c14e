/*
 * Form that reads east and north coordinates, a date and an anomaly option, runs the declination
 * model through Compute and shows the formatted result lines. Successful inputs are stored in the
 * settings and prefilled the next time the form opens.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using dortavel.geodesy.magnetic;
using Settings = dortavel.geodesy.geosuite.transformer.magnetic_declination.Properties.Settings;

namespace dortavel.geodesy.geosuite.transformer.magnetic_declination
{
    /// <summary>
    /// Calculation > Magnetic declination: the declination of a place (LV03 coordinates) at a date,
    /// computed by dortavel.geodesy.magnetic's MagneticDeclination.
    /// </summary>
    public partial class Main : Form
    {
        private CultureInfo _culture;

        public Main(string langId)
        {
            InitializeComponent();
            // An unknown language id falls back to the current culture, which is then used both to
            // parse and to format numbers.
            try { _culture = new CultureInfo(langId); }
            catch (Exception) { _culture = CultureInfo.CurrentCulture; }
            dtpEpoch.MinDate = MagneticDeclination.MINEPOCH;
            dtpEpoch.MaxDate = MagneticDeclination.MAXEPOCH;
            // Defaults to today, clamped to MAXEPOCH so the value stays inside the range just set
            // on the picker.
            dtpEpoch.Value = DateTime.Today > MagneticDeclination.MAXEPOCH ? MagneticDeclination.MAXEPOCH : DateTime.Today;
            txtEast.Text = Settings.Default.LastEast.ToString(_culture);
            txtNorth.Text = Settings.Default.LastNorth.ToString(_culture);
            chkAnomaly.Checked = Settings.Default.AddAnomaly;
            lblEpoch.Text += " (" + MagneticDeclination.MINEPOCH.Year + " - " + MagneticDeclination.MAXEPOCH.Year + ")";
        }

        /// <summary>
        /// Opens the window (non modal).
        /// </summary>
        public static void InteractiveCalculation(string langId)
        {
            new Main(langId).Show();
        }

        /// <summary>
        /// The result lines of the declination of a place at a date; throws when the place or the
        /// date is outside the model.
        /// </summary>
        internal static string Compute(double east, double north, DateTime epoch, bool addAnomaly, CultureInfo culture)
        {
            bool uncertain;
            MagneticDeclination.MagneticDeclinationResult r = new MagneticDeclination().computeDeclination(east, north, epoch, addAnomaly, out uncertain);
            // Formatted with the given culture, so under de-CH the decimals use a comma; angles
            // get four decimals and intensity one.
            string text = String.Format(culture,
                "Declination D: {0:0.0000}°\r\nAnnual change dD: {1:0.0000}°\r\nMeridian convergence: {2:0.0000}°\r\nGrid declination Dk: {3:0.0000}°\r\n" +
                "Inclination I: {4:0.0000}°\r\nTotal intensity F: {5:0.0} nT",
                r.D, r.dD, r.Mk, r.Dk, r.I, r.F);
            if (uncertain)
            {
                text += "\r\n(uncertain anomaly data in this region)";
            }
            return text;
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            double east, north;
            // Both coordinates are parsed with NumberStyles.Float in _culture; if either fails,
            // nothing is computed.
            if (!double.TryParse(txtEast.Text, NumberStyles.Float, _culture, out east) || !double.TryParse(txtNorth.Text, NumberStyles.Float, _culture, out north))
            {
                txtResult.Text = "Invalid coordinates";
                return;
            }
            try
            {
                txtResult.Text = Compute(east, north, dtpEpoch.Value, chkAnomaly.Checked, _culture);
                // The settings are written only after Compute returns, so rejected inputs are
                // never stored.
                Settings.Default.LastEast = east;
                Settings.Default.LastNorth = north;
                Settings.Default.AddAnomaly = chkAnomaly.Checked;
                Settings.Default.Save();
            }
            catch (IndexOutOfRangeException)
            {
                txtResult.Text = "The place or the date is outside the model (Switzerland, " + MagneticDeclination.MINEPOCH.Year + " - " + MagneticDeclination.MAXEPOCH.Year + ")";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
