/*
 * Base type for one fixed-width line of the parsed file. It gives each line type shared
 * text-to-number helpers, angle conversions between decimal degrees and packed sexagesimal forms,
 * and default virtual members that a line type overrides for the fields it holds. The defaults do
 * nothing or return an empty string, null, false or the same instance, so a caller can ask any
 * line for coordinates, measures or attributes and get an empty answer where the type does not
 * supply one. Neighbouring lines are reached by position in the shared ArrayList, which is how a
 * line combines its values with the lines after it.
 */
using System;
using System.Collections;
using System.Globalization;

namespace dortavel.geodesy.parsers.ltop {
    public class LTopLine : LTopParser {
        public LTopLine() {
        }

        /// <summary>
        /// Blank or all-space fields give null rather than zero, so a missing value stays apart
        /// from 0 and prints back as blank through ToString.
        /// </summary>
        protected object ToInt(string text) {
            if (text.Trim() != "")
                return Convert.ToInt32(text);
            else
                return null;
        }

        protected object ToDouble(string text) {
            // Parsing uses the invariant culture, so the decimal separator is always a point.
            if (text.Trim() != "")
                return Convert.ToDouble(text, CultureInfo.InvariantCulture);
            else
                return null;
        }

        protected string ToString(object text) {
            if (text != null)
                return Convert.ToDouble(text, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            else
                return "";
        }

        /// <summary>
        /// Same as the one-argument form but with a numeric format string, e.g. 12.3456 with
        /// "0.000" gives "12.346", and a group number with "0" gives digits only.
        /// </summary>
        protected string ToString(object text, string format) {
            if (text != null)
                return Convert.ToDouble(text, CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture);
            else
                return "";
        }

        public virtual void ParseLine(string line) {

        }

        public virtual string PrintLine(int decPlaces) {
            return "";
        }

        /// <summary>
        /// Coordinate, measure and attribute members from here on return false, null or an empty
        /// string, or ignore their arguments, unless a line type overrides them.
        /// </summary>
        public virtual bool GetCoordinates(ref double x, ref double y, ref double z, ref bool only2d) {
            return false;
        }

        public virtual bool GetCoordinates(ref ArrayList lines, ref double x, ref double y, ref double z, ref bool only2d) {
            return false;
        }

        public virtual void SetCoordinates(object x, object y, object z) {

        }

        public virtual void SetCoordinates(ref ArrayList lines, object x, object y, object z) {

        }

        public virtual object GetMeasure() {
            return null;
        }

        public virtual void SetMeasure(object measure) {

        }

        public virtual void SetMeasureGroup(object group) {

        }

        public virtual object GetGeoidQuote() {
            return null;
        }

        protected virtual void SetGeoidQuote(object quote) {

        }

        public virtual void GetNHLines(ref ArrayList lines, ref LTopLine oLineN, ref LTopLine oLineH) {
        }

        public virtual string GetPointID() {
            return "";
        }

        public virtual string GetCoordCode() {
            return "";
        }

        public virtual string GetRefsysCode() {
            return "";
        }

        public virtual string GetHeightSource() {
            return "";
        }

        public virtual string GetGeoidSource() {
            return "";
        }

        public virtual object GetZone() {
            return null;
        }

        public virtual bool GetPLDAttributes(ref object pldETA, ref object pldXI, ref string pldSource, ref object pldETA0, ref object pldXI0, ref string pldSource0) {
            return false;
        }

        public virtual void SetPointAttributes(string pointName, string pointType, string pointDate, string order, string map) {

        }

        public virtual void SetPointAttributes(string pointName, string pointType) {

        }

        public virtual void SetReferenceAttributes(string coordSource, string refsysCode, object geoidQuote, string geoidSource, string ellipsCode) {

        }

        public virtual void SetReferenceAttributes(string coordSource, string heightSource, string refsysOrcoordCode, object geoidQuote, string geoidSource, string ellipsCode) {

        }

        public virtual void SetPLDAttributes(object pldETA, object pldXI, string pldSource, object pldETA0, object pldXI0, string pldSource0) {

        }

        public virtual void SetGPSVariousAttributes(string raumtri, object gpsContNumber, string gpsFlag, object gpsSession, string reserve) {

        }

        public virtual void SetGPSVariousAttributes(string raumtri, object gpsContNumber, string gpsFlag, object gpsSession, object zoneNumber, string reserve) {

        }

        protected virtual void SetCoordCode(string code) {

        }

        protected virtual void SetRefsysCode(string code) {

        }

        protected virtual void SetGeoidSource(string source) {

        }

        protected virtual void SetEllipsoidCode(string code) {

        }

        protected virtual void SetHeightSource(string source) {

        }

        public virtual void SetInstrumentHeight(object height) {

        }

        public virtual void SetReflectorHeight(object height) {

        }

        protected virtual void SetZone(object zone) {

        }

        /// <summary>
        /// Conversion members return this same instance unchanged by default; an override builds a
        /// line of another type.
        /// </summary>
        public virtual LTopLine ToPK() {
            return this;
        }

        public virtual LTopLine ToPE() {
            return this;
        }

        public virtual LTopLine To3D() {
            return this;
        }

        public virtual LTopLine ToEL() {
            return this;
        }

        public virtual LTopLine ToEM() {
            return this;
        }

        public virtual LTopLine ToED() {
            return this;
        }

        public virtual LTopLine ToEN() {
            return this;
        }

        public virtual LTopLine ToME(string type) {
            return this;
        }

        /// <summary>
        /// MemberwiseClone copies each field value into a new instance of the same runtime type;
        /// reference-typed fields point at the same objects as in the source.
        /// </summary>
        public LTopLine DeepCopy() {
            return (LTopLine)this.MemberwiseClone();
        }

        /// <summary>
        /// The position comes from lines.IndexOf, and the last line gives null. If this line is not
        /// in the list, IndexOf returns -1, so a non-empty list yields its first element.
        /// </summary>
        public override LTopLine NextLine(ref ArrayList lines) {
            int currentIndex = lines.IndexOf(this);
            if (currentIndex < (lines.Count - 1)) {
                return (LTopLine)lines[currentIndex + 1];
            }
            else return null;
        }

        /// <summary>
        /// A line at index 0 gives null, and so does a line that is not in the list, since IndexOf
        /// then returns -1.
        /// </summary>
        public override LTopLine PreviousLine(ref ArrayList lines) {
            int currentIndex = lines.IndexOf(this);
            if (currentIndex > 0) {
                return (LTopLine)lines[currentIndex - 1];
            }
            else return null;
        }

        /// <summary>
        /// The point's code is trimmed and upper-cased, but userInputSetting is compared as given.
        /// For LV, MI or ZI the result is true only on an exact match, e.g. point "mi " passes with
        /// setting "MI" and fails with "ZI"; a blank or any other code always passes.
        /// </summary>
        private bool CheckCoordCode(string userInputSetting) {
            string pointCode = this.GetCoordCode().Trim().ToUpper();
            switch (pointCode) {
                case "LV":
                case "MI":
                case "ZI":
                    if (pointCode == userInputSetting)
                        return true;
                    else
                        return false;
                case "":
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The height source is only upper-cased, not trimmed, so a value with spaces falls to the
        /// default and passes; LN02, LN95 and LN98 pass only when the setting equals them.
        /// </summary>
        private bool CheckHeightSource(string userInputSetting) {
            string pointHeightSource = this.GetHeightSource().ToUpper();
            switch (pointHeightSource) {
                case "LN02":
                case "LN95":
                case "LN98":
                    if (pointHeightSource == userInputSetting)
                        return true;
                    else
                        return false;
                case "":
                    return true;
                default:
                    return true;
            }
        }

        /*
     * Transformations entre les formats sexa et decimal
     *  o SexToDecAngle(.) : sexagésimal -> décimal
     *  o DecToSexAngle(.) : décimal -> sexagésimal
     *  NB : En sexagésimal, l'angle doit être exprimé en DEGRES DECIMAUX, c'est-à-dire soit 30.1160 (pour 30°11'60")
     */
        protected static void SexToDecAngle(double deg, double min, double sec, ref double dec) {
            // Parts are added as given, so a negative angle needs all three parts negative: 30,
            // 11, 60 gives 30 + (1 + 11)/60 = 30.2, and 0, -30, 0 gives -0.5.
            dec = deg + ((sec / 60.0) + min) / 60.0;
        }

        protected static void SexToDecAngle(double dms, string format, ref double dec) {
            double deg = 0.0;
            double min = 0.0;
            double sec = 0.0;
            if (format == "EL") {
                // EL packs degrees.MMSS, e.g. 30.1160 gives 30°, 11', 60". The split works on the
                // absolute value in decimal arithmetic, and the sign is applied to the result.
                decimal packed = (decimal)Math.Abs(dms);
                decimal wholeDeg = Math.Floor(packed);
                // The cast to decimal keeps at most 15 significant digits of the double, so
                // 30.1160 splits into 30 and 11.60, giving minutes 11 and seconds 60; the result
                // is 30 + 11/60 + 60/3600 = 30.2.
                decimal mmss = (packed - wholeDeg) * 100;
                deg = (double)wholeDeg;
                min = (double)Math.Floor(mmss);
                sec = (double)((mmss - Math.Floor(mmss)) * 100);
            }
            else if (format == "EM") {
                // EM packs degrees.MM with no seconds, e.g. 30.30 gives about 30 + 30/60 = 30.5,
                // in double arithmetic. A format other than EL or EM leaves all parts at zero, so
                // dec becomes 0.
                deg = Math.Floor(Math.Abs(dms));
                min = (Math.Abs(dms) - deg) * 100;
                sec = 0.0;
            }
            dec = (dms < 0 ? -1.0 : 1.0) * (deg + (min / 60.0) + (sec / 3600.0));
        }

        protected static void DecToSexAngle(double dec, ref double deg, ref double min, ref double sec) {
            // The sign is kept apart so the split works on the absolute value; all three parts get
            // the sign back, as they are summed when read, so -0.5 gives deg 0 and min -30.
            int sign = Math.Sign(dec);
            dec = Math.Abs(dec);

            // Example: 30.5 gives deg 30, min 30 and sec 0. With dec 0, Math.Sign returns 0 and
            // every part comes out 0.
            deg = (int)Math.Floor(dec);
            min = (int)Math.Floor((dec - deg) * 60);
            sec = (((dec - deg) * 60) - min) * 60;

            deg = deg * sign;
            min = min * sign;
            sec = sec * sign;
        }
        /// <summary>
        /// Casting to int truncates toward zero, so the sign stays on both parts without separate
        /// handling: -1.25 gives deg -1 and min -15, and -0.5 gives deg 0 and min -30.
        /// </summary>
        protected static void DecToSexAngle(double dec, ref double deg, ref double min) {
            deg = (int)(dec);
            min = (dec - deg) * 60;
        }

        /// <summary>
        /// Packs decimal degrees back into the EL or EM form that SexToDecAngle reads. With any
        /// other format, dms keeps the value the caller passed in.
        /// </summary>
        protected static void DecToSexAngle(double dec, string format, ref double dms) {
            int sign = Math.Sign(dec);
            dec = Math.Abs(dec);

            if (format == "EL") {
            int deg = (int)Math.Floor(dec);
            int min = (int)Math.Floor((dec - deg) * 60);
            double sec = (((dec - deg) * 60) - min) * 60;
            // Example: 30.2 gives 30 + 12/100 + 0/10000 = 30.12. The sign applies to the whole
            // packed value.
            dms = sign * (deg + min / (100.0) + sec / 10000.0);
            }
            else if (format == "EM") {
                // EM keeps fractional minutes after the point: 30.5 gives 30 + 30/100 = 30.30.
                int deg = (int)Math.Floor(dec);
                double min = (dec - deg) * 60;
                dms = sign * (deg + min / (100.0));
            }
        }
    }
}
