/*
 * Declares the nested record types LnausTransformer works with: observation rows, positionings
 * with their measure lines, sum lines and instrument test sums, error sections, and statistic and
 * error-analysis totals. Most classes are plain property bags whose fields start at a sentinel
 * (-9999.0 or -99), at zero or at null until assigned. ProtocolPositionings keeps static error and
 * warning counters shared by all its instances, which InitCounter resets. Static filters on
 * ProtocolPositionings and ProtocolErrorSections split a list by measure type or block kind into a
 * new list, leaving the input unchanged.
 */
using SourceGrid.Cells;
using System;
using System.Collections.Generic;

namespace dortavel.geodesy.geosuite.transformer.lnaus {
    public partial class LnausTransformer : TransformAdapter, TransformAbstract {

        #region Nested Types

        /// <summary>
        /// Kinds of error or warning recorded against a measure. Records keep the chosen member
        /// cast to int in their ErrType field, with Undefined (-99) as the unset value, so readers
        /// compare against (int)Member.
        /// </summary>
        enum ErrorWarningTypeOfMeasure {
            /// <summary>
            /// The error members that follow get implicit values counting up by one from -99:
            /// LevelPoleTemp is -98, ErrorDH -97, and so on through MissingObsPosAndNeg at -91.
            /// </summary>
            Undefined = -99,
            //Error
            LevelPoleTemp,
            ErrorDH,
            InvalidLevelPole,
            InavlidRecord,
            InvalidTargetCount,
            MissingObsPositive,
            MissingObsNegative,
            MissingObsPosAndNeg,
            //Warning
            MissingCalibrLevelPole = 100,
            OutsideLimit,
            InvalidTargetZone
        }

        #endregion Nested Types

        #region Classes

        partial class ProtocolObservations {

            #region Types

            /// <summary>
            /// Kinds of protocol block an observation row belongs to. _blockId stores one as an int
            /// and starts at Undefined (-99) until a block kind is assigned.
            /// </summary>
            internal enum BlockType {
                Undefined = -99,
                TitleSection = 0,
                StartEndPoint = 1,
                Measure = 2,
                SumSection = 3
            }

            #endregion Types

            #region Fields

            int _blockId = (int)BlockType.Undefined;
            /// <summary>
            /// Every double field here starts at -9999.0. A row that still shows -9999.0 was never
            /// given that value, unless it was set to exactly that number, so check for it before
            /// summing or comparing.
            /// </summary>
            double _sum = -9999.0;
            double _observation = -9999.0;
            double _altitudeCorr = -9999.0;
            double _altitudeAdj = -9999.0;
            double _measH = -9999.0;
            double _measR = -9999.0;
            /// <summary>
            /// _errCode starts empty and _errType at Undefined (-99) until a check marks this
            /// observation.
            /// </summary>
            string _errCode = "";
            int _errType = (int)ErrorWarningTypeOfMeasure.Undefined;

            #endregion Fields

            #region Constructors

            public ProtocolObservations() {
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// The accessors in this class read and write their backing fields directly, with no
            /// validation, range check or conversion.
            /// </summary>
            internal int InstrId {
                get { return _instrId; }
                set { _instrId = value; }
            }

            internal double Kilometrage {
                get { return _kilometrage; }
                set { _kilometrage = value; }
            }

            internal int PosN {
                get { return _posN; }
                set { _posN = value; }
            }

            /// <summary>
            /// MeasH and MeasR return -9999.0 until they are assigned.
            /// </summary>
            internal double MeasH {
                get { return _measH; }
                set { _measH = value; }
            }

            internal double MeasR {
                get { return _measR; }
                set { _measR = value; }
            }

            internal int Up {
                get { return _up; }
                set { _up = value; }
            }

            internal int Asph {
                get { return _asph; }
                set { _asph = value; }
            }

            internal int Sk {
                get { return _sk; }
                set { _sk = value; }
            }

            internal int V {
                get { return _v; }
                set { _v = value; }
            }

            internal string Sinkr {
                get { return _sinkr; }
                set { _sinkr = value; }
            }

            internal string Are {
                get { return _are; }
                set { _are = value; }
            }

            internal int Dist {
                get { return _dist; }
                set { _dist = value; }
            }

            internal int Page {
                get { return _page; }
                set { _page = value; }
            }

            internal int MeasId {
                get { return _measId; }
                set { _measId = value; }
            }

            /// <summary>
            /// ErrCode and ErrType together describe a flagged problem. ErrType holds an
            /// ErrorWarningTypeOfMeasure value as an int, so -99 means nothing was flagged.
            /// </summary>
            internal string ErrCode {
                get { return _errCode; }
                set { _errCode = value; }
            }

            internal int ErrType {
                get { return _errType; }
                set { _errType = value; }
            }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Sets the static error, warning and missing-observation counters back to zero.
            /// Because they are static, they keep their totals between runs, so this must be called
            /// before a new count starts or old totals are added to the new ones.
            /// </summary>
            internal static void InitCounter() {
                _counterErrorC = 0;
                _counterErrorF = 0;
                _counterErrorL = 0;
                _counterErrorR = 0;
                _counterErrorZ = 0;
                _counterWarningE = 0;
                _counterWarningT = 0;
                _counterWarningZ = 0;
                _counterMissingObsNegative = 0;
                _counterMissingObsPosAndNeg = 0;
                _counterMissingObsPositive = 0;
            }

            #endregion Methods
        }

        /// <summary>
        /// Totals for the statistic section: count and value pairs for uncorrected and corrected
        /// sums, split into with and without Asph, plus UP and Asph counts, the MF_ a-priori and
        /// a-posteriori figures, accepted and rejected observation counts, and the outlier share.
        /// Every field starts at zero. The class computes nothing; its owner fills each property.
        /// </summary>
        class ProtocolStatistic {

            #region Fields

            /// <summary>
            /// Each _count field pairs with the _value field of the same prefix, so the two should
            /// be updated together when an item is added to that sum.
            /// </summary>
            int _sumUncorr_count = 0;
            int _sumCorr_count = 0;
            int _sumCorrWithAsph_count = 0;
            int _sumCorrWithoutAsph_count = 0;
            double _sumUncorr_value = 0.0;
            double _sumCorr_value = 0.0;
            double _sumCorrWithAsph_value = 0.0;
            double _sumCorrWithoutAsph_value = 0.0;
            int _countUP = 0;
            int _countAsph = 0;
            double _mF_aPriori_UP = 0.0;
            double _mF_aPriori_Asph = 0.0;
            double _mF_aPost_UP = 0.0;
            int _countAcceptedObs = 0;
            int _countRejectedObs = 0;
            /// <summary>
            /// _outlierPercentage is stored, not derived, so changing CountAcceptedObs or
            /// CountRejectedObs does not update it.
            /// </summary>
            double _outlierPercentage = 0.0;
            int _countUnknownDH = 0;
            /// <summary>
            /// _variance is kept as an int, so it holds only whole numbers, unlike the double
            /// figures around it.
            /// </summary>
            int _variance = 0;
            double _sumPVV = 0.0;
            double _mF_aPost = 0.0;

            #endregion Fields

            #region Constructors

            public ProtocolStatistic() {
            }

            #endregion Constructors

            #region Properties

            internal int SumUncorr_count {
                get { return _sumUncorr_count; }
                set { _sumUncorr_count = value; }
            }

            internal int SumCorr_count {
                get { return _sumCorr_count; }
                set { _sumCorr_count = value; }
            }

            internal int SumCorrWithAsph_count {
                get { return _sumCorrWithAsph_count; }
                set { _sumCorrWithAsph_count = value; }
            }

            internal int SumCorrWithoutAsph_count {
                get { return _sumCorrWithoutAsph_count; }
                set { _sumCorrWithoutAsph_count = value; }
            }

            internal double SumUncorr_value {
                get { return _sumUncorr_value; }
                set { _sumUncorr_value = value; }
            }

            internal double SumCorr_value {
                get { return _sumCorr_value; }
                set { _sumCorr_value = value; }
            }

            internal double SumCorrWithAsph_value {
                get { return _sumCorrWithAsph_value; }
                set { _sumCorrWithAsph_value = value; }
            }

            internal double SumCorrWithoutAsph_value {
                get { return _sumCorrWithoutAsph_value; }
                set { _sumCorrWithoutAsph_value = value; }
            }

            internal int CountUP {
                get { return _countUP; }
                set { _countUP = value; }
            }

            internal int CountAsph {
                get { return _countAsph; }
                set { _countAsph = value; }
            }

            internal double MF_aPriori_UP {
                get { return _mF_aPriori_UP; }
                set { _mF_aPriori_UP = value; }
            }

            internal double MF_aPriori_Asph {
                get { return _mF_aPriori_Asph; }
                set { _mF_aPriori_Asph = value; }
            }

            internal double MF_aPost_UP {
                get { return _mF_aPost_UP; }
                set { _mF_aPost_UP = value; }
            }

            internal int CountAcceptedObs {
                get { return _countAcceptedObs; }
                set { _countAcceptedObs = value; }
            }

            internal int CountRejectedObs {
                get { return _countRejectedObs; }
                set { _countRejectedObs = value; }
            }

            internal double OutlierPercentage {
                get { return _outlierPercentage; }
                set { _outlierPercentage = value; }
            }

            internal int CountUnknownDH {
                get { return _countUnknownDH; }
                set { _countUnknownDH = value; }
            }

            internal int Variance {
                get { return _variance; }
                set { _variance = value; }
            }

            internal double SumPVV {
                get { return _sumPVV; }
                set { _sumPVV = value; }
            }

            internal double MF_aPost {
                get { return _mF_aPost; }
                set { _mF_aPost = value; }
            }

            #endregion Properties
        }

        /// <summary>
        /// Running totals for the error analysis: the number of sections, the sums of MeasH, MeasR
        /// and MeasM, differences, distances and Q, and MF_aPost_1KM. Every field starts at zero,
        /// and the class only stores what its owner assigns.
        /// </summary>
        class ProtocolErrorAnalysis {

            #region Fields

            int _countLevelingSections = 0;
            double _sumMeasH = 0.0;
            double _sumMeasR = 0.0;
            double _sumMeasM = 0.0;
            double _sumDiff = 0.0;
            double _sumDist = 0.0;
            double _sumQ = 0.0;
            double _mF_aPost_1KM = 0.0;

            #endregion Fields

            #region Constructors

            public ProtocolErrorAnalysis() {
            }

            #endregion Constructors

            #region Properties

            internal int CountLevelingSections {
                get { return _countLevelingSections; }
                set { _countLevelingSections = value; }
            }

            internal double SumMeasH {
                get { return _sumMeasH; }
                set { _sumMeasH = value; }
            }

            internal double SumMeasR {
                get { return _sumMeasR; }
                set { _sumMeasR = value; }
            }

            internal double SumMeasM {
                get { return _sumMeasM; }
                set { _sumMeasM = value; }
            }

            internal double SumDiff {
                get { return _sumDiff; }
                set { _sumDiff = value; }
            }

            internal double SumDist {
                get { return _sumDist; }
                set { _sumDist = value; }
            }

            internal double SumQ {
                get { return _sumQ; }
                set { _sumQ = value; }
            }

            internal double MF_aPost_1KM {
                get { return _mF_aPost_1KM; }
                set { _mF_aPost_1KM = value; }
            }

            #endregion Properties
        }

        /// <summary>
        /// One Linie or Zweig entry of the error-section list, holding its start and end point,
        /// kilometrage, operator and direction. The two static filters split a mixed list of these
        /// by BlockId.
        /// </summary>
        class ProtocolErrorSections {

            #region Types

            /// <summary>
            /// Linie is 0 and Zweig is 1; Undefined (-99) is the value before a kind is set.
            /// </summary>
            internal enum BlockType {
                Undefined = -99,
                Linie = 0,
                Zweig = 1
            }

            #endregion Types

            #region Fields

            /// <summary>
            /// Both ids start at -99. An entry whose BlockId is never set therefore falls into
            /// neither GetErrorSectionsLinie nor GetErrorSectionsZweig.
            /// </summary>
            int _blockId = (int)BlockType.Undefined;
            int _objId = (int)BlockType.Undefined;
            /// <summary>
            /// The string fields start null and _direction starts as '\0' until assigned.
            /// </summary>
            string _startingPoint;
            string _endPoint;
            double _kilometrage = 0.0;
            string _operator;
            char _direction;

            #endregion Fields

            #region Constructors

            public ProtocolErrorSections() {
            }

            #endregion Constructors

            #region Properties

            internal int BlockId {
                get { return _blockId; }
                set { _blockId = value; }
            }

            internal int ObjId {
                get { return _objId; }
                set { _objId = value; }
            }

            internal string StartingPoint {
                get { return _startingPoint; }
                set { _startingPoint = value; }
            }

            internal string EndPoint {
                get { return _endPoint; }
                set { _endPoint = value; }
            }

            internal double Kilometrage {
                get { return _kilometrage; }
                set { _kilometrage = value; }
            }

            internal string Operator {
                get { return _operator; }
                set { _operator = value; }
            }

            internal char Direction {
                get { return _direction; }
                set { _direction = value; }
            }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Builds a new list of the entries whose BlockId is Linie (0), in input order. The
            /// input list is not changed, but the same objects are shared, so editing a result
            /// entry edits the input's entry. Example: BlockIds 0, 1, 0, -99 return the first and
            /// third entries. An empty list gives an empty result; a null list throws
            /// NullReferenceException from the foreach.
            /// </summary>
            internal static List<ProtocolErrorSections> GetErrorSectionsLinie(List<ProtocolErrorSections> list) {
                List<ProtocolErrorSections> result = new List<ProtocolErrorSections>();
                foreach (ProtocolErrorSections error in list) {
                    if (error.BlockId == (int)ProtocolErrorSections.BlockType.Linie) {
                        result.Add(error);
                    }
                }
                return result;
            }

            /// <summary>
            /// Same filter for Zweig (1); with BlockIds 0, 1, 0, -99 only the second entry is
            /// returned. Since each entry has a single BlockId, running both filters never returns
            /// an entry twice, but entries with any other id appear in neither result.
            /// </summary>
            internal static List<ProtocolErrorSections> GetErrorSectionsZweig(List<ProtocolErrorSections> list) {
                List<ProtocolErrorSections> result = new List<ProtocolErrorSections>();
                foreach (ProtocolErrorSections error in list) {
                    if (error.BlockId == (int)ProtocolErrorSections.BlockType.Zweig) {
                        result.Add(error);
                    }
                }
                return result;
            }

            #endregion Methods
        }

        /// <summary>
        /// One positioning block: title, section and header texts, FP and start/end points,
        /// operator, kilometrage and protocol page, together with its measure lines, sum line and
        /// instrument test sum. The static counters are shared by every instance, and the static
        /// filters split a list of positionings by MeasureType.
        /// </summary>
        class ProtocolPositionings {

            #region Constants & Statics

            /// <summary>
            /// These counters are static, so one set of totals serves all positionings in the
            /// process rather than one per block.
            /// </summary>
            static int _counterErrorC = 0;
            static int _counterErrorF = 0;
            static int _counterErrorL = 0;
            static int _counterErrorR = 0;
            static int _counterErrorZ = 0;
            static int _counterWarningE = 0;
            static int _counterWarningT = 0;
            static int _counterWarningZ = 0;

            #endregion Constants & Statics

            #region Types

            /// <summary>
            /// MeasureType stores the member name as a string ("L", "Z" or "T"), not its number.
            /// The filters compare it with MeasType.T.ToString(), which is "T", so a MeasureType of
            /// "3" is not treated as a test.
            /// </summary>
            internal enum MeasType {
                L = 1,
                Z = 2,
                T = 3
            }

            /// <summary>
            /// Observation kinds R and V. ProtocolPosMeasures keeps ObsType as a string, and
            /// nothing in this file converts between that string and this enum.
            /// </summary>
            internal enum ObsType {
                R = 1,
                V = 2
            }

            #endregion Types

            #region Fields

            /// <summary>
            /// The header and point strings start null until assigned.
            /// </summary>
            string _measureType;
            string _title;
            string _section;
            string _header;
            string _fp_start;
            string _fp_end;
            string _startPoint;
            string _endPoint;
            string _operator;
            /// <summary>
            /// Kilometrage and PageOfProtocol start at zero.
            /// </summary>
            double _kilometrage = 0.0;
            int _pageOfProtocol = 0;
            /// <summary>
            /// Measures, Summary and LevelTestSum are created with the instance and are never
            /// reassigned in this class, and their properties have getters only. They are therefore
            /// never null; callers fill them through the returned references rather than replacing
            /// them.
            /// </summary>
            List<ProtocolPosMeasures> _measures = new List<ProtocolPosMeasures>();
            ProtocolPosSum _summary = new ProtocolPosSum();
            ProtocolLevelTestSum _levelTestSum = new ProtocolLevelTestSum();

            #endregion Fields

            #region Constructors

            public ProtocolPositionings() {
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// The static accessors expose the shared counters, so an expression such as
            /// CounterErrorC++ reads and writes the one field used by every instance.
            /// </summary>
            internal static int CounterErrorC {
                get { return _counterErrorC; }
                set { _counterErrorC = value; }
            }

            internal static int CounterErrorF {
                get { return _counterErrorF; }
                set { _counterErrorF = value; }
            }

            internal static int CounterErrorL {
                get { return _counterErrorL; }
                set { _counterErrorL = value; }
            }

            internal static int CounterErrorR {
                get { return _counterErrorR; }
                set { _counterErrorR = value; }
            }

            internal static int CounterErrorZ {
                get { return _counterErrorZ; }
                set { _counterErrorZ = value; }
            }

            internal static int CounterWarningE {
                get { return _counterWarningE; }
                set { _counterWarningE = value; }
            }

            internal static int CounterWarningT {
                get { return _counterWarningT; }
                set { _counterWarningT = value; }
            }

            internal static int CounterWarningZ {
                get { return _counterWarningZ; }
                set { _counterWarningZ = value; }
            }

            internal string MeasureType {
                get { return _measureType; }
                set { _measureType = value; }
            }

            internal string Title {
                get { return _title; }
                set { _title = value; }
            }

            internal string Section {
                get { return _section; }
                set { _section = value; }
            }

            internal string Header {
                get { return _header; }
                set { _header = value; }
            }

            internal string FP_start {
                get { return _fp_start; }
                set { _fp_start = value; }
            }

            internal string FP_end {
                get { return _fp_end; }
                set { _fp_end = value; }
            }

            internal string StartPoint {
                get { return _startPoint; }
                set { _startPoint = value; }
            }

            internal string EndPoint {
                get { return _endPoint; }
                set { _endPoint = value; }
            }

            internal string Operator {
                get { return _operator; }
                set { _operator = value; }
            }

            internal double Kilometrage {
                get { return _kilometrage; }
                set { _kilometrage = value; }
            }

            internal int PageOfProtocol {
                get { return _pageOfProtocol; }
                set { _pageOfProtocol = value; }
            }

            internal List<ProtocolPosMeasures> Measures {
                get { return _measures; }
            }

            internal ProtocolPosSum Summary {
                get { return _summary; }
            }

            internal ProtocolLevelTestSum LevelTestSum {
                get { return _levelTestSum; }
            }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Sets the eight static counters back to zero. Call it before processing a new set of
            /// positionings, because otherwise the counters keep the earlier totals.
            /// </summary>
            internal static void InitCounter() {
                _counterErrorC = 0;
                _counterErrorF = 0;
                _counterErrorL = 0;
                _counterErrorR = 0;
                _counterErrorZ = 0;
                _counterWarningE = 0;
                _counterWarningT = 0;
                _counterWarningZ = 0;
            }

            /// <summary>
            /// Returns, in input order, the positionings whose MeasureType is exactly "T". The
            /// string comparison is ordinal and case-sensitive, so "t" or " T" does not match, and
            /// a null MeasureType is left out.
            /// </summary>
            internal static List<ProtocolPositionings> GetLevelTests(List<ProtocolPositionings> list) {
                List<ProtocolPositionings> result = new List<ProtocolPositionings>();
                foreach (ProtocolPositionings pos in list) {
                    if (pos.MeasureType == ProtocolPositionings.MeasType.T.ToString()) {
                        result.Add(pos);
                    }
                }
                return result;
            }

            /// <summary>
            /// Complement of GetLevelTests: every entry whose MeasureType is not "T", including
            /// null or any other text. Running both filters covers each input entry exactly once.
            /// </summary>
            internal static List<ProtocolPositionings> GetLevelSections(List<ProtocolPositionings> list) {
                List<ProtocolPositionings> result = new List<ProtocolPositionings>();
                foreach (ProtocolPositionings pos in list) {
                    if (pos.MeasureType != ProtocolPositionings.MeasType.T.ToString()) {
                        result.Add(pos);
                    }
                }
                return result;
            }

            /// <summary>
            /// Like GetLevelSections, but keeps only entries whose Summary.Corr has an absolute
            /// value above 1.0. For example, a Corr of -1.5 or 2.0 is kept, while 1.0 and -0.4 are
            /// not, and the default Corr of 0.0 is never kept.
            /// </summary>
            internal static List<ProtocolPositionings> GetLevelSectionsWithCorr(List<ProtocolPositionings> list) {
                List<ProtocolPositionings> result = new List<ProtocolPositionings>();
                foreach (ProtocolPositionings pos in list) {
                    if (pos.MeasureType != ProtocolPositionings.MeasType.T.ToString() && Math.Abs(pos.Summary.Corr) > 1.0) {
                        result.Add(pos);
                    }
                }
                return result;
            }

            #endregion Methods
        }

        /// <summary>
        /// One measure line inside a positioning: position counter, level pole id, observation
        /// type, the H1 and H2 values, DH and DH_M, corrections, differences, distance, and an
        /// error mark. The numeric fields start at zero and ErrType starts at Undefined (-99).
        /// </summary>
        class ProtocolPosMeasures {

            #region Fields

            int _counterPos = 0;
            int _levelPoleId = 0;
            string _obsType;
            double _obsH1 = 0.0;
            double _obsH2 = 0.0;
            /// <summary>
            /// DH, DH_M and the correction and difference fields are stored as given; this class
            /// derives none of them from ObsH1 or ObsH2.
            /// </summary>
            double _dH = 0.0;
            double _dH_M = 0.0;
            double _corrH1 = 0.0;
            double _corrH2 = 0.0;
            double _diffH = 0.0;
            double _corrLG = 0.0;
            double _dist = 0.0;
            double _diffDist = 0.0;
            string _errCode = "";
            int _errType = (int)ErrorWarningTypeOfMeasure.Undefined;

            #endregion Fields

            #region Constructors

            public ProtocolPosMeasures() {
            }

            #endregion Constructors

            #region Properties

            internal int CounterPos {
                get { return _counterPos; }
                set { _counterPos = value; }
            }

            internal int LevelPoleId {
                get { return _levelPoleId; }
                set { _levelPoleId = value; }
            }

            internal string ObsType {
                get { return _obsType; }
                set { _obsType = value; }
            }

            internal double ObsH1 {
                get { return _obsH1; }
                set { _obsH1 = value; }
            }

            internal double ObsH2 {
                get { return _obsH2; }
                set { _obsH2 = value; }
            }

            internal double DH {
                get { return _dH; }
                set { _dH = value; }
            }

            internal double DH_M {
                get { return _dH_M; }
                set { _dH_M = value; }
            }

            internal double CorrH1 {
                get { return _corrH1; }
                set { _corrH1 = value; }
            }

            internal double CorrH2 {
                get { return _corrH2; }
                set { _corrH2 = value; }
            }

            internal double DiffH {
                get { return _diffH; }
                set { _diffH = value; }
            }

            internal double CorrLG {
                get { return _corrLG; }
                set { _corrLG = value; }
            }

            internal double Dist {
                get { return _dist; }
                set { _dist = value; }
            }

            internal double DiffDist {
                get { return _diffDist; }
                set { _diffDist = value; }
            }

            internal string ErrCode {
                get { return _errCode; }
                set { _errCode = value; }
            }

            /// <summary>
            /// ErrType holds an ErrorWarningTypeOfMeasure value as an int. -99 means nothing was
            /// recorded, -98 to -91 are error kinds, and 100 to 102 are warnings.
            /// </summary>
            internal int ErrType {
                get { return _errType; }
                set { _errType = value; }
            }

            #endregion Properties
        }

        /// <summary>
        /// Sum line of a positioning: number of positions, DH_H1 and DH_H2 totals, correction,
        /// corrected DH, difference and tolerance, summed distance and distance difference, plus an
        /// error mark. Its Corr value is what GetLevelSectionsWithCorr tests against 1.0.
        /// </summary>
        class ProtocolPosSum {

            #region Fields

            /// <summary>
            /// Every numeric field starts at zero, so a positioning whose sum was never filled has
            /// Corr 0.0 and is never selected by GetLevelSectionsWithCorr.
            /// </summary>
            int _numberOfPos = 0;
            double _dH_H1 = 0.0;
            double _dH_H2 = 0.0;
            double _corr = 0.0;
            double _dH_Corr = 0.0;
            double _dH_Diff = 0.0;
            double _dH_Tol = 0.0;
            double _sumDist = 0.0;
            double _diffDist = 0.0;
            string _errCode = "";
            /// <summary>
            /// The error mark starts with an empty code and ErrType at Undefined (-99), the same as
            /// on the measure lines.
            /// </summary>
            int _errType = (int)ErrorWarningTypeOfMeasure.Undefined;

            #endregion Fields

            #region Constructors

            public ProtocolPosSum() {
            }

            #endregion Constructors

            #region Properties

            internal int NumberOfPos {
                get { return _numberOfPos; }
                set { _numberOfPos = value; }
            }

            internal double DH_H1 {
                get { return _dH_H1; }
                set { _dH_H1 = value; }
            }

            internal double DH_H2 {
                get { return _dH_H2; }
                set { _dH_H2 = value; }
            }

            internal double Corr {
                get { return _corr; }
                set { _corr = value; }
            }

            internal double DH_Corr {
                get { return _dH_Corr; }
                set { _dH_Corr = value; }
            }

            internal double DH_Diff {
                get { return _dH_Diff; }
                set { _dH_Diff = value; }
            }

            internal double DH_Tol {
                get { return _dH_Tol; }
                set { _dH_Tol = value; }
            }

            internal double SumDist {
                get { return _sumDist; }
                set { _sumDist = value; }
            }

            internal double DiffDist {
                get { return _diffDist; }
                set { _diffDist = value; }
            }

            internal string ErrCode {
                get { return _errCode; }
                set { _errCode = value; }
            }

            internal int ErrType {
                get { return _errType; }
                set { _errType = value; }
            }

            #endregion Properties
        }

        /// <summary>
        /// Instrument test summary held by every ProtocolPositionings: instrument type and id, test
        /// date, temperature, DH, difference and tilt. The class does not check that its owner has
        /// MeasureType "T".
        /// </summary>
        class ProtocolLevelTestSum {

            #region Fields

            string _instrType;
            int _instrId = 0;
            /// <summary>
            /// DateOfTest reads and writes _dateTime, which stays DateTime.MinValue until it is
            /// set.
            /// </summary>
            DateTime _dateTime;
            /// <summary>
            /// The numeric test values start at zero, and _instrType starts null.
            /// </summary>
            double _temp = 0.0;
            double _dH = 0.0;
            double _diff = 0.0;
            double _tilt = 0.0;

            #endregion Fields

            #region Constructors

            public ProtocolLevelTestSum() {
            }

            #endregion Constructors

            #region Properties

            internal string InstrType {
                get { return _instrType; }
                set { _instrType = value; }
            }

            internal int InstrId {
                get { return _instrId; }
                set { _instrId = value; }
            }

            internal DateTime DateOfTest {
                get { return _dateTime; }
                set { _dateTime = value; }
            }

            internal double Temp {
                get { return _temp; }
                set { _temp = value; }
            }

            internal double DH {
                get { return _dH; }
                set { _dH = value; }
            }

            internal double Diff {
                get { return _diff; }
                set { _diff = value; }
            }

            internal double Tilt {
                get { return _tilt; }
                set { _tilt = value; }
            }

            #endregion Properties
        }

        #endregion Classes
    }
}
