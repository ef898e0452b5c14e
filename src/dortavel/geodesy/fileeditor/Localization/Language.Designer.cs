namespace dortavel.geodesy.fileeditor.Localization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dortavel.geodesy.fileeditor.Localization.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string coor_msgAltimetryMissing {
            get {
                return ResourceManager.GetString("coor_msgAltimetryMissing", resourceCulture);
            }
        }
        
        internal static string coor_msgDuplicateError {
            get {
                return ResourceManager.GetString("coor_msgDuplicateError", resourceCulture);
            }
        }
        
        internal static string coor_msgEmptyLineError {
            get {
                return ResourceManager.GetString("coor_msgEmptyLineError", resourceCulture);
            }
        }
        
        internal static string coor_msgNameMissing {
            get {
                return ResourceManager.GetString("coor_msgNameMissing", resourceCulture);
            }
        }
        
        internal static string coor_msgPlanimetryMissing {
            get {
                return ResourceManager.GetString("coor_msgPlanimetryMissing", resourceCulture);
            }
        }
        
        internal static string exce_btnCancel {
            get {
                return ResourceManager.GetString("exce_btnCancel", resourceCulture);
            }
        }
        
        internal static string exce_btnExcelVisible {
            get {
                return ResourceManager.GetString("exce_btnExcelVisible", resourceCulture);
            }
        }
        
        internal static string exce_btnOk {
            get {
                return ResourceManager.GetString("exce_btnOk", resourceCulture);
            }
        }
        
        internal static string exce_chkAllowDuplicates {
            get {
                return ResourceManager.GetString("exce_chkAllowDuplicates", resourceCulture);
            }
        }
        
        internal static string exce_colExcelColumn {
            get {
                return ResourceManager.GetString("exce_colExcelColumn", resourceCulture);
            }
        }
        
        internal static string exce_colGeosuiteField {
            get {
                return ResourceManager.GetString("exce_colGeosuiteField", resourceCulture);
            }
        }
        
        internal static string exce_ExcelImportWindow {
            get {
                return ResourceManager.GetString("exce_ExcelImportWindow", resourceCulture);
            }
        }
        
        internal static string exce_grpColumns {
            get {
                return ResourceManager.GetString("exce_grpColumns", resourceCulture);
            }
        }
        
        internal static string exce_grpLines {
            get {
                return ResourceManager.GetString("exce_grpLines", resourceCulture);
            }
        }
        
        internal static string exce_grpWorkbook {
            get {
                return ResourceManager.GetString("exce_grpWorkbook", resourceCulture);
            }
        }
        
        internal static string exce_lblFavoritesToUse {
            get {
                return ResourceManager.GetString("exce_lblFavoritesToUse", resourceCulture);
            }
        }
        
        internal static string exce_lblLinesTo {
            get {
                return ResourceManager.GetString("exce_lblLinesTo", resourceCulture);
            }
        }
        
        internal static string exce_lblLineType {
            get {
                return ResourceManager.GetString("exce_lblLineType", resourceCulture);
            }
        }
        
        internal static string exce_lblWorkbook {
            get {
                return ResourceManager.GetString("exce_lblWorkbook", resourceCulture);
            }
        }
        
        internal static string exce_lblWorksheet {
            get {
                return ResourceManager.GetString("exce_lblWorksheet", resourceCulture);
            }
        }
        
        internal static string exce_lblWorksheets {
            get {
                return ResourceManager.GetString("exce_lblWorksheets", resourceCulture);
            }
        }
        
        internal static string exce_mnuCtxtLinkCst {
            get {
                return ResourceManager.GetString("exce_mnuCtxtLinkCst", resourceCulture);
            }
        }
        
        internal static string exce_mnuCtxtLinkLink {
            get {
                return ResourceManager.GetString("exce_mnuCtxtLinkLink", resourceCulture);
            }
        }
        
        internal static string exce_mnuCtxtLinkUnlink {
            get {
                return ResourceManager.GetString("exce_mnuCtxtLinkUnlink", resourceCulture);
            }
        }
        
        internal static string exce_msgClearLinks {
            get {
                return ResourceManager.GetString("exce_msgClearLinks", resourceCulture);
            }
        }
        
        internal static string exce_msgClearLinksTitle {
            get {
                return ResourceManager.GetString("exce_msgClearLinksTitle", resourceCulture);
            }
        }
        
        internal static string exce_msgExcelError {
            get {
                return ResourceManager.GetString("exce_msgExcelError", resourceCulture);
            }
        }
        
        internal static string exce_msgExcelNotFound {
            get {
                return ResourceManager.GetString("exce_msgExcelNotFound", resourceCulture);
            }
        }
        
        internal static string exce_msgFavLoadError {
            get {
                return ResourceManager.GetString("exce_msgFavLoadError", resourceCulture);
            }
        }
        
        internal static string exce_msgFavMacroNotFound {
            get {
                return ResourceManager.GetString("exce_msgFavMacroNotFound", resourceCulture);
            }
        }
        
        internal static string exce_msgFavProblem {
            get {
                return ResourceManager.GetString("exce_msgFavProblem", resourceCulture);
            }
        }
        
        internal static string exce_msgInputError {
            get {
                return ResourceManager.GetString("exce_msgInputError", resourceCulture);
            }
        }
        
        internal static string exce_msgInputLinesError {
            get {
                return ResourceManager.GetString("exce_msgInputLinesError", resourceCulture);
            }
        }
        
        internal static string exce_msgInputMissingError {
            get {
                return ResourceManager.GetString("exce_msgInputMissingError", resourceCulture);
            }
        }
        
        internal static string exce_msgInputNoLink {
            get {
                return ResourceManager.GetString("exce_msgInputNoLink", resourceCulture);
            }
        }
        
        internal static string exce_msgLineTypeNotFound {
            get {
                return ResourceManager.GetString("exce_msgLineTypeNotFound", resourceCulture);
            }
        }
        
        internal static string exce_msgReadSource {
            get {
                return ResourceManager.GetString("exce_msgReadSource", resourceCulture);
            }
        }
        
        internal static string exce_msgReadValueError {
            get {
                return ResourceManager.GetString("exce_msgReadValueError", resourceCulture);
            }
        }
        
        internal static string exce_radLinesAll {
            get {
                return ResourceManager.GetString("exce_radLinesAll", resourceCulture);
            }
        }
        
        internal static string exce_radLinesFrom {
            get {
                return ResourceManager.GetString("exce_radLinesFrom", resourceCulture);
            }
        }
        
        internal static string exce_radModeMacro {
            get {
                return ResourceManager.GetString("exce_radModeMacro", resourceCulture);
            }
        }
        
        internal static string exce_radModeStd {
            get {
                return ResourceManager.GetString("exce_radModeStd", resourceCulture);
            }
        }
        
        internal static string exce_tsFavAdd {
            get {
                return ResourceManager.GetString("exce_tsFavAdd", resourceCulture);
            }
        }
        
        internal static string exce_tsFavDel {
            get {
                return ResourceManager.GetString("exce_tsFavDel", resourceCulture);
            }
        }
        
        internal static string exce_tsFavList {
            get {
                return ResourceManager.GetString("exce_tsFavList", resourceCulture);
            }
        }
        
        internal static string exce_tsPlay {
            get {
                return ResourceManager.GetString("exce_tsPlay", resourceCulture);
            }
        }
        
        internal static string filecmp_msgComparison {
            get {
                return ResourceManager.GetString("filecmp_msgComparison", resourceCulture);
            }
        }
        
        internal static string filecmp_msgFileWritingError {
            get {
                return ResourceManager.GetString("filecmp_msgFileWritingError", resourceCulture);
            }
        }
        
        internal static string filecmp_msgFormatDifferent {
            get {
                return ResourceManager.GetString("filecmp_msgFormatDifferent", resourceCulture);
            }
        }
        
        internal static string filecmp_msgGeometryMissing {
            get {
                return ResourceManager.GetString("filecmp_msgGeometryMissing", resourceCulture);
            }
        }
        
        internal static string filecmp_msgIdentMissing {
            get {
                return ResourceManager.GetString("filecmp_msgIdentMissing", resourceCulture);
            }
        }
        
        internal static string filecmp_msgPointNotCommon {
            get {
                return ResourceManager.GetString("filecmp_msgPointNotCommon", resourceCulture);
            }
        }
        
        internal static string filecmp_msgUnsupportedFormat {
            get {
                return ResourceManager.GetString("filecmp_msgUnsupportedFormat", resourceCulture);
            }
        }
        
        internal static string fileexp_msgExport {
            get {
                return ResourceManager.GetString("fileexp_msgExport", resourceCulture);
            }
        }
        
        internal static string fileexp_msgKmlScale {
            get {
                return ResourceManager.GetString("fileexp_msgKmlScale", resourceCulture);
            }
        }
        
        internal static string filefmt_msgFormatError {
            get {
                return ResourceManager.GetString("filefmt_msgFormatError", resourceCulture);
            }
        }
        
        internal static string fileimp_msgAbort {
            get {
                return ResourceManager.GetString("fileimp_msgAbort", resourceCulture);
            }
        }
        
        internal static string fileimp_msgCancel {
            get {
                return ResourceManager.GetString("fileimp_msgCancel", resourceCulture);
            }
        }
        
        internal static string fileimp_msgFormatGsi {
            get {
                return ResourceManager.GetString("fileimp_msgFormatGsi", resourceCulture);
            }
        }
        
        internal static string fileimp_msgFormatUnknown {
            get {
                return ResourceManager.GetString("fileimp_msgFormatUnknown", resourceCulture);
            }
        }
        
        internal static string fileimp_msgFormatXls {
            get {
                return ResourceManager.GetString("fileimp_msgFormatXls", resourceCulture);
            }
        }
        
        internal static string fileimp_msgInputLineContentError {
            get {
                return ResourceManager.GetString("fileimp_msgInputLineContentError", resourceCulture);
            }
        }
        
        internal static string fileimp_msgWarningGsi32 {
            get {
                return ResourceManager.GetString("fileimp_msgWarningGsi32", resourceCulture);
            }
        }
        
        internal static string fileman_msgFileParsingError {
            get {
                return ResourceManager.GetString("fileman_msgFileParsingError", resourceCulture);
            }
        }
        
        internal static string fileman_msgFileWritingError {
            get {
                return ResourceManager.GetString("fileman_msgFileWritingError", resourceCulture);
            }
        }
        
        internal static string fileman_msgFileWritingReferenceError {
            get {
                return ResourceManager.GetString("fileman_msgFileWritingReferenceError", resourceCulture);
            }
        }
        
        internal static string grid_msgFileImportSettingsError {
            get {
                return ResourceManager.GetString("grid_msgFileImportSettingsError", resourceCulture);
            }
        }
        
        internal static string grid_msgFileOpenError {
            get {
                return ResourceManager.GetString("grid_msgFileOpenError", resourceCulture);
            }
        }
        
        internal static string grid_msgGenSamplePtsError {
            get {
                return ResourceManager.GetString("grid_msgGenSamplePtsError", resourceCulture);
            }
        }
        
        internal static string grid_msgImportTypeError {
            get {
                return ResourceManager.GetString("grid_msgImportTypeError", resourceCulture);
            }
        }
        
        internal static string grid_msgInsertOccurenceError {
            get {
                return ResourceManager.GetString("grid_msgInsertOccurenceError", resourceCulture);
            }
        }
        
        internal static string grid_msgLineType {
            get {
                return ResourceManager.GetString("grid_msgLineType", resourceCulture);
            }
        }
        
        internal static string grid_msgNo {
            get {
                return ResourceManager.GetString("grid_msgNo", resourceCulture);
            }
        }
        
        internal static string grid_msgPaste {
            get {
                return ResourceManager.GetString("grid_msgPaste", resourceCulture);
            }
        }
        
        internal static string grid_msgPasteTypeError {
            get {
                return ResourceManager.GetString("grid_msgPasteTypeError", resourceCulture);
            }
        }
        
        internal static string grid_msgRemoveOccurenceError {
            get {
                return ResourceManager.GetString("grid_msgRemoveOccurenceError", resourceCulture);
            }
        }
        
        internal static string grid_msgYes {
            get {
                return ResourceManager.GetString("grid_msgYes", resourceCulture);
            }
        }
        
        internal static string inpu_btnCancel {
            get {
                return ResourceManager.GetString("inpu_btnCancel", resourceCulture);
            }
        }
        
        internal static string inpu_btnOk {
            get {
                return ResourceManager.GetString("inpu_btnOk", resourceCulture);
            }
        }
        
        internal static string inpu_msgExcelCst {
            get {
                return ResourceManager.GetString("inpu_msgExcelCst", resourceCulture);
            }
        }
        
        internal static string inpu_msgFavAdd {
            get {
                return ResourceManager.GetString("inpu_msgFavAdd", resourceCulture);
            }
        }
        
        internal static string inpu_msgFavInput {
            get {
                return ResourceManager.GetString("inpu_msgFavInput", resourceCulture);
            }
        }
        
        internal static string inpu_msgFavReplace {
            get {
                return ResourceManager.GetString("inpu_msgFavReplace", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoords {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoords", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoordsAll {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoordsAll", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoordsIgnore {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoordsIgnore", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoordsLY {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoordsLY", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoordsStation {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoordsStation", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoordsTarget {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoordsTarget", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportCoordsYY {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportCoordsYY", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportKoo {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportKoo", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportMes {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportMes", resourceCulture);
            }
        }
        
        internal static string inpu_msgGsiImportTargetCoords {
            get {
                return ResourceManager.GetString("inpu_msgGsiImportTargetCoords", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroup {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroup", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroupComment {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroupComment", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroupCommentEnd {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroupCommentEnd", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroupCommentNext {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroupCommentNext", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroupCommentPrev {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroupCommentPrev", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroupCommentRemove {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroupCommentRemove", resourceCulture);
            }
        }
        
        internal static string inpu_msgLtopMeasGroupCommentSep {
            get {
                return ResourceManager.GetString("inpu_msgLtopMeasGroupCommentSep", resourceCulture);
            }
        }
        
        internal static string inpu_msgPasteInsert {
            get {
                return ResourceManager.GetString("inpu_msgPasteInsert", resourceCulture);
            }
        }
        
        internal static string inpu_msgPasteInsertLineType {
            get {
                return ResourceManager.GetString("inpu_msgPasteInsertLineType", resourceCulture);
            }
        }
        
        internal static string kml_msgE {
            get {
                return ResourceManager.GetString("kml_msgE", resourceCulture);
            }
        }
        
        internal static string kml_msgH {
            get {
                return ResourceManager.GetString("kml_msgH", resourceCulture);
            }
        }
        
        internal static string kml_msgHLv03 {
            get {
                return ResourceManager.GetString("kml_msgHLv03", resourceCulture);
            }
        }
        
        internal static string kml_msgId {
            get {
                return ResourceManager.GetString("kml_msgId", resourceCulture);
            }
        }
        
        internal static string kml_msgLat {
            get {
                return ResourceManager.GetString("kml_msgLat", resourceCulture);
            }
        }
        
        internal static string kml_msgLon {
            get {
                return ResourceManager.GetString("kml_msgLon", resourceCulture);
            }
        }
        
        internal static string kml_msgN {
            get {
                return ResourceManager.GetString("kml_msgN", resourceCulture);
            }
        }
        
        internal static string kml_msgX {
            get {
                return ResourceManager.GetString("kml_msgX", resourceCulture);
            }
        }
        
        internal static string kml_msgXLv03 {
            get {
                return ResourceManager.GetString("kml_msgXLv03", resourceCulture);
            }
        }
        
        internal static string kml_msgY {
            get {
                return ResourceManager.GetString("kml_msgY", resourceCulture);
            }
        }
        
        internal static string kml_msgYLv03 {
            get {
                return ResourceManager.GetString("kml_msgYLv03", resourceCulture);
            }
        }
        
        internal static string kml_msgZ {
            get {
                return ResourceManager.GetString("kml_msgZ", resourceCulture);
            }
        }
        
        internal static string meas_msgEmptyLineError {
            get {
                return ResourceManager.GetString("meas_msgEmptyLineError", resourceCulture);
            }
        }
        
        internal static string meas_msgEpochDuplicateError {
            get {
                return ResourceManager.GetString("meas_msgEpochDuplicateError", resourceCulture);
            }
        }
        
        internal static string meas_msgEpochNameMissing {
            get {
                return ResourceManager.GetString("meas_msgEpochNameMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssDiffNumberLyLx {
            get {
                return ResourceManager.GetString("meas_msgGnssDiffNumberLyLx", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssDuplicateError {
            get {
                return ResourceManager.GetString("meas_msgGnssDuplicateError", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssNoMeasure {
            get {
                return ResourceManager.GetString("meas_msgGnssNoMeasure", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssNoMeasureOfType {
            get {
                return ResourceManager.GetString("meas_msgGnssNoMeasureOfType", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssObsMissing {
            get {
                return ResourceManager.GetString("meas_msgGnssObsMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssObsTypeMissing {
            get {
                return ResourceManager.GetString("meas_msgGnssObsTypeMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgGnssTooManyMeasures {
            get {
                return ResourceManager.GetString("meas_msgGnssTooManyMeasures", resourceCulture);
            }
        }
        
        internal static string meas_msgPointNameMissing {
            get {
                return ResourceManager.GetString("meas_msgPointNameMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgSessionMissing {
            get {
                return ResourceManager.GetString("meas_msgSessionMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgSessionNameMissing {
            get {
                return ResourceManager.GetString("meas_msgSessionNameMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgStationMissing {
            get {
                return ResourceManager.GetString("meas_msgStationMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgStationNameMissing {
            get {
                return ResourceManager.GetString("meas_msgStationNameMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrDiffHiInStation {
            get {
                return ResourceManager.GetString("meas_msgTerrDiffHiInStation", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrDiffHiStationTarget {
            get {
                return ResourceManager.GetString("meas_msgTerrDiffHiStationTarget", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrDuplicateError {
            get {
                return ResourceManager.GetString("meas_msgTerrDuplicateError", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrHiMissing {
            get {
                return ResourceManager.GetString("meas_msgTerrHiMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrHsMissing {
            get {
                return ResourceManager.GetString("meas_msgTerrHsMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrNoMeasure {
            get {
                return ResourceManager.GetString("meas_msgTerrNoMeasure", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrNoMeasureAltimetry {
            get {
                return ResourceManager.GetString("meas_msgTerrNoMeasureAltimetry", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrNoMeasurePlanimetry {
            get {
                return ResourceManager.GetString("meas_msgTerrNoMeasurePlanimetry", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrObsMissing {
            get {
                return ResourceManager.GetString("meas_msgTerrObsMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrObsTypeMissing {
            get {
                return ResourceManager.GetString("meas_msgTerrObsTypeMissing", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrTooManyFictiveAzi {
            get {
                return ResourceManager.GetString("meas_msgTerrTooManyFictiveAzi", resourceCulture);
            }
        }
        
        internal static string meas_msgTerrTooManyMeasures {
            get {
                return ResourceManager.GetString("meas_msgTerrTooManyMeasures", resourceCulture);
            }
        }
        
        internal static string pcni_msgExportError {
            get {
                return ResourceManager.GetString("pcni_msgExportError", resourceCulture);
            }
        }
        
        internal static string pctr_btnCancel {
            get {
                return ResourceManager.GetString("pctr_btnCancel", resourceCulture);
            }
        }
        
        internal static string pctr_btnOk {
            get {
                return ResourceManager.GetString("pctr_btnOk", resourceCulture);
            }
        }
        
        internal static string pctr_cboExportValues0 {
            get {
                return ResourceManager.GetString("pctr_cboExportValues0", resourceCulture);
            }
        }
        
        internal static string pctr_cboExportValues1 {
            get {
                return ResourceManager.GetString("pctr_cboExportValues1", resourceCulture);
            }
        }
        
        internal static string pctr_cboExportValues2 {
            get {
                return ResourceManager.GetString("pctr_cboExportValues2", resourceCulture);
            }
        }
        
        internal static string pctr_cboMeasTypes0 {
            get {
                return ResourceManager.GetString("pctr_cboMeasTypes0", resourceCulture);
            }
        }
        
        internal static string pctr_cboMeasTypes1 {
            get {
                return ResourceManager.GetString("pctr_cboMeasTypes1", resourceCulture);
            }
        }
        
        internal static string pctr_cboMeasTypes2 {
            get {
                return ResourceManager.GetString("pctr_cboMeasTypes2", resourceCulture);
            }
        }
        
        internal static string pctr_cboMeasTypes3 {
            get {
                return ResourceManager.GetString("pctr_cboMeasTypes3", resourceCulture);
            }
        }
        
        internal static string pctr_grpGroups {
            get {
                return ResourceManager.GetString("pctr_grpGroups", resourceCulture);
            }
        }
        
        internal static string pctr_grpOptions {
            get {
                return ResourceManager.GetString("pctr_grpOptions", resourceCulture);
            }
        }
        
        internal static string pctr_lblExportValues {
            get {
                return ResourceManager.GetString("pctr_lblExportValues", resourceCulture);
            }
        }
        
        internal static string pctr_lblGroupDir {
            get {
                return ResourceManager.GetString("pctr_lblGroupDir", resourceCulture);
            }
        }
        
        internal static string pctr_lblGroupDist {
            get {
                return ResourceManager.GetString("pctr_lblGroupDist", resourceCulture);
            }
        }
        
        internal static string pctr_lblMeasTypes {
            get {
                return ResourceManager.GetString("pctr_lblMeasTypes", resourceCulture);
            }
        }
        
        internal static string pctr_msgExportError {
            get {
                return ResourceManager.GetString("pctr_msgExportError", resourceCulture);
            }
        }
        
        internal static string pctr_msgExportSeqError {
            get {
                return ResourceManager.GetString("pctr_msgExportSeqError", resourceCulture);
            }
        }
        
        internal static string pctr_msgInputNumericalOrEmptyError {
            get {
                return ResourceManager.GetString("pctr_msgInputNumericalOrEmptyError", resourceCulture);
            }
        }
        
        internal static string pctr_PctriExportWindow {
            get {
                return ResourceManager.GetString("pctr_PctriExportWindow", resourceCulture);
            }
        }
        
        internal static string quer_msgExpError {
            get {
                return ResourceManager.GetString("quer_msgExpError", resourceCulture);
            }
        }
        
        internal static string quer_msgOpError {
            get {
                return ResourceManager.GetString("quer_msgOpError", resourceCulture);
            }
        }
        
        internal static string quer_msgSelectError {
            get {
                return ResourceManager.GetString("quer_msgSelectError", resourceCulture);
            }
        }
        
        internal static string quer_msgSyntaxError {
            get {
                return ResourceManager.GetString("quer_msgSyntaxError", resourceCulture);
            }
        }
        
        internal static string quer_msgTypeError {
            get {
                return ResourceManager.GetString("quer_msgTypeError", resourceCulture);
            }
        }
        
        internal static string quer_msgUpdateError {
            get {
                return ResourceManager.GetString("quer_msgUpdateError", resourceCulture);
            }
        }
        
        internal static string rine_btnCancel {
            get {
                return ResourceManager.GetString("rine_btnCancel", resourceCulture);
            }
        }
        
        internal static string rine_btnOk {
            get {
                return ResourceManager.GetString("rine_btnOk", resourceCulture);
            }
        }
        
        internal static string rine_chkAntEccH2cm {
            get {
                return ResourceManager.GetString("rine_chkAntEccH2cm", resourceCulture);
            }
        }
        
        internal static string rine_chkEditNext {
            get {
                return ResourceManager.GetString("rine_chkEditNext", resourceCulture);
            }
        }
        
        internal static string rine_chkSaveBak {
            get {
                return ResourceManager.GetString("rine_chkSaveBak", resourceCulture);
            }
        }
        
        internal static string rine_grpMarker {
            get {
                return ResourceManager.GetString("rine_grpMarker", resourceCulture);
            }
        }
        
        internal static string rine_grpNames {
            get {
                return ResourceManager.GetString("rine_grpNames", resourceCulture);
            }
        }
        
        internal static string rine_lblAgency {
            get {
                return ResourceManager.GetString("rine_lblAgency", resourceCulture);
            }
        }
        
        internal static string rine_lblAntEccE {
            get {
                return ResourceManager.GetString("rine_lblAntEccE", resourceCulture);
            }
        }
        
        internal static string rine_lblAntEccN {
            get {
                return ResourceManager.GetString("rine_lblAntEccN", resourceCulture);
            }
        }
        
        internal static string rine_lblAntHeight {
            get {
                return ResourceManager.GetString("rine_lblAntHeight", resourceCulture);
            }
        }
        
        internal static string rine_lblAntNum {
            get {
                return ResourceManager.GetString("rine_lblAntNum", resourceCulture);
            }
        }
        
        internal static string rine_lblAntType {
            get {
                return ResourceManager.GetString("rine_lblAntType", resourceCulture);
            }
        }
        
        internal static string rine_lblMarker {
            get {
                return ResourceManager.GetString("rine_lblMarker", resourceCulture);
            }
        }
        
        internal static string rine_lblObs {
            get {
                return ResourceManager.GetString("rine_lblObs", resourceCulture);
            }
        }
        
        internal static string rine_lblRecNum {
            get {
                return ResourceManager.GetString("rine_lblRecNum", resourceCulture);
            }
        }
        
        internal static string rine_lblRecType {
            get {
                return ResourceManager.GetString("rine_lblRecType", resourceCulture);
            }
        }
        
        internal static string rine_lblRunBy {
            get {
                return ResourceManager.GetString("rine_lblRunBy", resourceCulture);
            }
        }
        
        internal static string rine_msgBakSaveError {
            get {
                return ResourceManager.GetString("rine_msgBakSaveError", resourceCulture);
            }
        }
        
        internal static string rine_msgInputError {
            get {
                return ResourceManager.GetString("rine_msgInputError", resourceCulture);
            }
        }
        
        internal static string rine_msgInputExcValueWarning {
            get {
                return ResourceManager.GetString("rine_msgInputExcValueWarning", resourceCulture);
            }
        }
        
        internal static string rine_msgInputMissingError {
            get {
                return ResourceManager.GetString("rine_msgInputMissingError", resourceCulture);
            }
        }
        
        internal static string rine_msgInputNumericalError {
            get {
                return ResourceManager.GetString("rine_msgInputNumericalError", resourceCulture);
            }
        }
        
        internal static string rine_msgInstrListError {
            get {
                return ResourceManager.GetString("rine_msgInstrListError", resourceCulture);
            }
        }
        
        internal static string rine_msgRecSerialFileNameMatchError {
            get {
                return ResourceManager.GetString("rine_msgRecSerialFileNameMatchError", resourceCulture);
            }
        }
        
        internal static string rine_msgWriteAdd2cmError {
            get {
                return ResourceManager.GetString("rine_msgWriteAdd2cmError", resourceCulture);
            }
        }
        
        internal static string rine_RinexEditorWindow {
            get {
                return ResourceManager.GetString("rine_RinexEditorWindow", resourceCulture);
            }
        }
        
        internal static string warn_msgLine {
            get {
                return ResourceManager.GetString("warn_msgLine", resourceCulture);
            }
        }
        
        internal static string warn_msgLines {
            get {
                return ResourceManager.GetString("warn_msgLines", resourceCulture);
            }
        }
        
        internal static string warn_msgTypeFileAccessError {
            get {
                return ResourceManager.GetString("warn_msgTypeFileAccessError", resourceCulture);
            }
        }
        
        internal static string warn_msgTypeFileFormatError {
            get {
                return ResourceManager.GetString("warn_msgTypeFileFormatError", resourceCulture);
            }
        }
        
        internal static string warn_msgTypeSoftwareLimitation {
            get {
                return ResourceManager.GetString("warn_msgTypeSoftwareLimitation", resourceCulture);
            }
        }
        
        internal static string warn_msgTypeUnknown {
            get {
                return ResourceManager.GetString("warn_msgTypeUnknown", resourceCulture);
            }
        }
    }
}
