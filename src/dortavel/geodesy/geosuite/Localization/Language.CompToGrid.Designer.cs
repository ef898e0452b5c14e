namespace dortavel.geodesy.geosuite.Localization {
    
    
    internal partial class Language {
        
        internal static string comp_msgMode0 {
            get {
                return ResourceManager.GetString("comp_msgMode0", resourceCulture);
            }
        }
        
        internal static string comp_msgMode1 {
            get {
                return ResourceManager.GetString("comp_msgMode1", resourceCulture);
            }
        }
        
        internal static string comp_msgMode2 {
            get {
                return ResourceManager.GetString("comp_msgMode2", resourceCulture);
            }
        }
        
        internal static string comp_msgTranslation {
            get {
                return ResourceManager.GetString("comp_msgTranslation", resourceCulture);
            }
        }
        
        internal static string comp_radOrderFirst {
            get {
                return ResourceManager.GetString("comp_radOrderFirst", resourceCulture);
            }
        }
        
        internal static string comp_radOrderSuccessive {
            get {
                return ResourceManager.GetString("comp_radOrderSuccessive", resourceCulture);
            }
        }
        
        internal static string cool__btnCancel {
            get {
                return ResourceManager.GetString("cool__btnCancel", resourceCulture);
            }
        }
        
        internal static string cool__btnClose {
            get {
                return ResourceManager.GetString("cool__btnClose", resourceCulture);
            }
        }
        
        internal static string cool__btnFirst {
            get {
                return ResourceManager.GetString("cool__btnFirst", resourceCulture);
            }
        }
        
        internal static string cool__btnLast {
            get {
                return ResourceManager.GetString("cool__btnLast", resourceCulture);
            }
        }
        
        internal static string cool__btnNext {
            get {
                return ResourceManager.GetString("cool__btnNext", resourceCulture);
            }
        }
        
        internal static string cool__btnPageSetup {
            get {
                return ResourceManager.GetString("cool__btnPageSetup", resourceCulture);
            }
        }
        
        internal static string cool__btnPrev {
            get {
                return ResourceManager.GetString("cool__btnPrev", resourceCulture);
            }
        }
        
        internal static string cool__btnPrint {
            get {
                return ResourceManager.GetString("cool__btnPrint", resourceCulture);
            }
        }
        
        internal static string cool__btnZoom {
            get {
                return ResourceManager.GetString("cool__btnZoom", resourceCulture);
            }
        }
        
        internal static string cool__item10 {
            get {
                return ResourceManager.GetString("cool__item10", resourceCulture);
            }
        }
        
        internal static string cool__item100 {
            get {
                return ResourceManager.GetString("cool__item100", resourceCulture);
            }
        }
        
        internal static string cool__item150 {
            get {
                return ResourceManager.GetString("cool__item150", resourceCulture);
            }
        }
        
        internal static string cool__item200 {
            get {
                return ResourceManager.GetString("cool__item200", resourceCulture);
            }
        }
        
        internal static string cool__item25 {
            get {
                return ResourceManager.GetString("cool__item25", resourceCulture);
            }
        }
        
        internal static string cool__item50 {
            get {
                return ResourceManager.GetString("cool__item50", resourceCulture);
            }
        }
        
        internal static string cool__item500 {
            get {
                return ResourceManager.GetString("cool__item500", resourceCulture);
            }
        }
        
        internal static string cool__item75 {
            get {
                return ResourceManager.GetString("cool__item75", resourceCulture);
            }
        }
        
        internal static string cool__itemActualSize {
            get {
                return ResourceManager.GetString("cool__itemActualSize", resourceCulture);
            }
        }
        
        internal static string cool__itemFullPage {
            get {
                return ResourceManager.GetString("cool__itemFullPage", resourceCulture);
            }
        }
        
        internal static string cool__itemPageWidth {
            get {
                return ResourceManager.GetString("cool__itemPageWidth", resourceCulture);
            }
        }
        
        internal static string cool__itemTwoPages {
            get {
                return ResourceManager.GetString("cool__itemTwoPages", resourceCulture);
            }
        }
        
        internal static string cool_CoolPrintPreviewDialog {
            get {
                return ResourceManager.GetString("cool_CoolPrintPreviewDialog", resourceCulture);
            }
        }
        
        internal static string cool_msgPageOf {
            get {
                return ResourceManager.GetString("cool_msgPageOf", resourceCulture);
            }
        }
        
        internal static string cras_btnDetails {
            get {
                return ResourceManager.GetString("cras_btnDetails", resourceCulture);
            }
        }
        
        internal static string cras_btnExit {
            get {
                return ResourceManager.GetString("cras_btnExit", resourceCulture);
            }
        }
        
        internal static string cras_btnRestart {
            get {
                return ResourceManager.GetString("cras_btnRestart", resourceCulture);
            }
        }
        
        internal static string cras_chkEmail {
            get {
                return ResourceManager.GetString("cras_chkEmail", resourceCulture);
            }
        }
        
        internal static string cras_chkReport {
            get {
                return ResourceManager.GetString("cras_chkReport", resourceCulture);
            }
        }
        
        internal static string cras_CrashReportWindow {
            get {
                return ResourceManager.GetString("cras_CrashReportWindow", resourceCulture);
            }
        }
        
        internal static string cras_lblComment {
            get {
                return ResourceManager.GetString("cras_lblComment", resourceCulture);
            }
        }
        
        internal static string cras_lblCustomerId {
            get {
                return ResourceManager.GetString("cras_lblCustomerId", resourceCulture);
            }
        }
        
        internal static string cras_lblInfo {
            get {
                return ResourceManager.GetString("cras_lblInfo", resourceCulture);
            }
        }
        
        internal static string cras_lblReport {
            get {
                return ResourceManager.GetString("cras_lblReport", resourceCulture);
            }
        }
        
        internal static string cras_lblSend {
            get {
                return ResourceManager.GetString("cras_lblSend", resourceCulture);
            }
        }
        
        internal static string cras_lblTitle {
            get {
                return ResourceManager.GetString("cras_lblTitle", resourceCulture);
            }
        }
        
        internal static string cras_msgReportDetails {
            get {
                return ResourceManager.GetString("cras_msgReportDetails", resourceCulture);
            }
        }
        
        internal static string cras_msgReportDotNet {
            get {
                return ResourceManager.GetString("cras_msgReportDotNet", resourceCulture);
            }
        }
        
        internal static string cras_msgReportEmailError {
            get {
                return ResourceManager.GetString("cras_msgReportEmailError", resourceCulture);
            }
        }
        
        internal static string cras_msgReportError {
            get {
                return ResourceManager.GetString("cras_msgReportError", resourceCulture);
            }
        }
        
        internal static string cras_msgReportFiles {
            get {
                return ResourceManager.GetString("cras_msgReportFiles", resourceCulture);
            }
        }
        
        internal static string cras_msgReportForms {
            get {
                return ResourceManager.GetString("cras_msgReportForms", resourceCulture);
            }
        }
        
        internal static string cras_msgReportGeosuite {
            get {
                return ResourceManager.GetString("cras_msgReportGeosuite", resourceCulture);
            }
        }
        
        internal static string cras_msgReportNotSent {
            get {
                return ResourceManager.GetString("cras_msgReportNotSent", resourceCulture);
            }
        }
        
        internal static string cras_msgReportOs {
            get {
                return ResourceManager.GetString("cras_msgReportOs", resourceCulture);
            }
        }
        
        internal static string cras_msgReportSent {
            get {
                return ResourceManager.GetString("cras_msgReportSent", resourceCulture);
            }
        }
        
        internal static string cras_msgReportStack {
            get {
                return ResourceManager.GetString("cras_msgReportStack", resourceCulture);
            }
        }
        
        internal static string draw_btnGoto {
            get {
                return ResourceManager.GetString("draw_btnGoto", resourceCulture);
            }
        }
        
        internal static string file_btnCalcCad {
            get {
                return ResourceManager.GetString("file_btnCalcCad", resourceCulture);
            }
        }
        
        internal static string file_btnCalcDifferences {
            get {
                return ResourceManager.GetString("file_btnCalcDifferences", resourceCulture);
            }
        }
        
        internal static string file_btnCalcEdit {
            get {
                return ResourceManager.GetString("file_btnCalcEdit", resourceCulture);
            }
        }
        
        internal static string file_btnCalcInput {
            get {
                return ResourceManager.GetString("file_btnCalcInput", resourceCulture);
            }
        }
        
        internal static string file_btnCalcLog {
            get {
                return ResourceManager.GetString("file_btnCalcLog", resourceCulture);
            }
        }
        
        internal static string file_btnCalcOutput {
            get {
                return ResourceManager.GetString("file_btnCalcOutput", resourceCulture);
            }
        }
        
        internal static string file_btnCalcRefresh {
            get {
                return ResourceManager.GetString("file_btnCalcRefresh", resourceCulture);
            }
        }
        
        internal static string file_btnCalcRemove {
            get {
                return ResourceManager.GetString("file_btnCalcRemove", resourceCulture);
            }
        }
        
        internal static string file_btnCalcReport {
            get {
                return ResourceManager.GetString("file_btnCalcReport", resourceCulture);
            }
        }
        
        internal static string file_btnCalcSave {
            get {
                return ResourceManager.GetString("file_btnCalcSave", resourceCulture);
            }
        }
        
        internal static string file_btnCalcSaveAll {
            get {
                return ResourceManager.GetString("file_btnCalcSaveAll", resourceCulture);
            }
        }
        
        internal static string file_btnLnausInsEdit {
            get {
                return ResourceManager.GetString("file_btnLnausInsEdit", resourceCulture);
            }
        }
        
        internal static string file_btnLnausOptEdit {
            get {
                return ResourceManager.GetString("file_btnLnausOptEdit", resourceCulture);
            }
        }
        
        internal static string file_btnLnausOptExec {
            get {
                return ResourceManager.GetString("file_btnLnausOptExec", resourceCulture);
            }
        }
        
        internal static string file_btnLtopDatEdit {
            get {
                return ResourceManager.GetString("file_btnLtopDatEdit", resourceCulture);
            }
        }
        
        internal static string file_btnLtopDatExec {
            get {
                return ResourceManager.GetString("file_btnLtopDatExec", resourceCulture);
            }
        }
        
        internal static string file_btnRinexEdit {
            get {
                return ResourceManager.GetString("file_btnRinexEdit", resourceCulture);
            }
        }
        
        internal static string file_htmlTableOfContents {
            get {
                return ResourceManager.GetString("file_htmlTableOfContents", resourceCulture);
            }
        }
        
        internal static string file_lblCalcInfo {
            get {
                return ResourceManager.GetString("file_lblCalcInfo", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditAdjust {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditAdjust", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditCheckAll {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditCheckAll", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditCheckAlt {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditCheckAlt", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditCheckFile {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditCheckFile", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditCheckPla {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditCheckPla", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditClear {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditClear", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditColUpdate {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditColUpdate", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditCopy {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditCopy", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditCut {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditCut", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditFind {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditFind", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditFindFind {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditFindFind", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditFindNext {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditFindNext", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditFindPrev {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditFindPrev", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditFindReplace {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditFindReplace", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditFont {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditFont", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditGoto {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditGoto", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditGroupLtopMeasTypes {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditGroupLtopMeasTypes", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditInsertAbove {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditInsertAbove", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditInsertBelow {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditInsertBelow", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditInsertType {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditInsertType", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditPageSetup {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditPageSetup", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditPaste {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditPaste", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditPasteInsert {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditPasteInsert", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditQuery {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditQuery", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditRemove {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditRemove", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditSort {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditSort", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditSortAsc {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditSortAsc", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditSortDesc {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditSortDesc", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtEditZoomSel {
            get {
                return ResourceManager.GetString("file_mnuCtxtEditZoomSel", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileClose {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileClose", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileCloseAll {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileCloseAll", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileCloseAllButThis {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileCloseAllButThis", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileCompare {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileCompare", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileCopyPath {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileCopyPath", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileEditLnaus {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileEditLnaus", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileEditLtop {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileEditLtop", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileExecLnaus {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileExecLnaus", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileExecLtop {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileExecLtop", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileExplorer {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileExplorer", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileExport {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileExport", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileOpenAsPdf {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileOpenAsPdf", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFilePreview {
            get {
                return ResourceManager.GetString("file_mnuCtxtFilePreview", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFilePrint {
            get {
                return ResourceManager.GetString("file_mnuCtxtFilePrint", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileProjectAdd {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileProjectAdd", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileProjectDel {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileProjectDel", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileReadonly {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileReadonly", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileReload {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileReload", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileRename {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileRename", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileRinexEdit {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileRinexEdit", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileSave {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileSave", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileSaveAs {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileSaveAs", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileSyncScroll {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileSyncScroll", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileTabH {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileTabH", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileTabMove {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileTabMove", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtFileTabV {
            get {
                return ResourceManager.GetString("file_mnuCtxtFileTabV", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlCopy {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlCopy", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlDisplayArrows {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlDisplayArrows", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlDisplayOptions {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlDisplayOptions", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlDisplayScale {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlDisplayScale", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlFind {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlFind", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlFindFind {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlFindFind", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlFindNext {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlFindNext", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlFindPrevious {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlFindPrevious", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlPageSetup {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlPageSetup", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlPrint {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlPrint", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlPrintPreview {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlPrintPreview", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlReload {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlReload", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlSaveAs {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlSaveAs", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlSelectAll {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlSelectAll", resourceCulture);
            }
        }
        
        internal static string file_mnuCtxtHtmlSource {
            get {
                return ResourceManager.GetString("file_mnuCtxtHtmlSource", resourceCulture);
            }
        }
        
        internal static string file_msgCalcInputChanged {
            get {
                return ResourceManager.GetString("file_msgCalcInputChanged", resourceCulture);
            }
        }
        
        internal static string file_msgCalcLtopNotFound {
            get {
                return ResourceManager.GetString("file_msgCalcLtopNotFound", resourceCulture);
            }
        }
        
        internal static string file_msgCalcRemove {
            get {
                return ResourceManager.GetString("file_msgCalcRemove", resourceCulture);
            }
        }
        
        internal static string file_msgCompInputChanged {
            get {
                return ResourceManager.GetString("file_msgCompInputChanged", resourceCulture);
            }
        }
        
        internal static string file_msgEditRemoveNotFullRows {
            get {
                return ResourceManager.GetString("file_msgEditRemoveNotFullRows", resourceCulture);
            }
        }
        
        internal static string file_msgExecuteMethodError {
            get {
                return ResourceManager.GetString("file_msgExecuteMethodError", resourceCulture);
            }
        }
        
        internal static string file_msgFileBackup {
            get {
                return ResourceManager.GetString("file_msgFileBackup", resourceCulture);
            }
        }
        
        internal static string file_msgFileCheckError {
            get {
                return ResourceManager.GetString("file_msgFileCheckError", resourceCulture);
            }
        }
        
        internal static string file_msgFileCheckInfos {
            get {
                return ResourceManager.GetString("file_msgFileCheckInfos", resourceCulture);
            }
        }
        
        internal static string file_msgFileCheckOk {
            get {
                return ResourceManager.GetString("file_msgFileCheckOk", resourceCulture);
            }
        }
        
        internal static string file_msgFileCheckWarnings {
            get {
                return ResourceManager.GetString("file_msgFileCheckWarnings", resourceCulture);
            }
        }
        
        internal static string file_msgFileCreateError {
            get {
                return ResourceManager.GetString("file_msgFileCreateError", resourceCulture);
            }
        }
        
        internal static string file_msgFileExportError {
            get {
                return ResourceManager.GetString("file_msgFileExportError", resourceCulture);
            }
        }
        
        internal static string file_msgFileFormatText {
            get {
                return ResourceManager.GetString("file_msgFileFormatText", resourceCulture);
            }
        }
        
        internal static string file_msgFileFormatUnknown {
            get {
                return ResourceManager.GetString("file_msgFileFormatUnknown", resourceCulture);
            }
        }
        
        internal static string file_msgFileImportError {
            get {
                return ResourceManager.GetString("file_msgFileImportError", resourceCulture);
            }
        }
        
        internal static string file_msgFileLastChange {
            get {
                return ResourceManager.GetString("file_msgFileLastChange", resourceCulture);
            }
        }
        
        internal static string file_msgFileOpenBinary {
            get {
                return ResourceManager.GetString("file_msgFileOpenBinary", resourceCulture);
            }
        }
        
        internal static string file_msgFileOpenError {
            get {
                return ResourceManager.GetString("file_msgFileOpenError", resourceCulture);
            }
        }
        
        internal static string file_msgFileOpenExcel {
            get {
                return ResourceManager.GetString("file_msgFileOpenExcel", resourceCulture);
            }
        }
        
        internal static string file_msgFileOpenMemoryError {
            get {
                return ResourceManager.GetString("file_msgFileOpenMemoryError", resourceCulture);
            }
        }
        
        internal static string file_msgFileOpenUnknownError {
            get {
                return ResourceManager.GetString("file_msgFileOpenUnknownError", resourceCulture);
            }
        }
        
        internal static string file_msgFileRenameProjDirError {
            get {
                return ResourceManager.GetString("file_msgFileRenameProjDirError", resourceCulture);
            }
        }
        
        internal static string file_msgFileSaveError {
            get {
                return ResourceManager.GetString("file_msgFileSaveError", resourceCulture);
            }
        }
        
        internal static string file_msgFormatError {
            get {
                return ResourceManager.GetString("file_msgFormatError", resourceCulture);
            }
        }
        
        internal static string file_msgFormatHtml {
            get {
                return ResourceManager.GetString("file_msgFormatHtml", resourceCulture);
            }
        }
        
        internal static string file_msgFormatKml {
            get {
                return ResourceManager.GetString("file_msgFormatKml", resourceCulture);
            }
        }
        
        internal static string file_msgHtmlSource {
            get {
                return ResourceManager.GetString("file_msgHtmlSource", resourceCulture);
            }
        }
        
        internal static string file_msgKmlDisplayScaleError {
            get {
                return ResourceManager.GetString("file_msgKmlDisplayScaleError", resourceCulture);
            }
        }
        
        internal static string file_msgKmlDisplayScaleInput {
            get {
                return ResourceManager.GetString("file_msgKmlDisplayScaleInput", resourceCulture);
            }
        }
        
        internal static string file_msgRemoveLinesByType {
            get {
                return ResourceManager.GetString("file_msgRemoveLinesByType", resourceCulture);
            }
        }
        
        internal static string file_msgWindowNotSaved {
            get {
                return ResourceManager.GetString("file_msgWindowNotSaved", resourceCulture);
            }
        }
        
        internal static string find_btnCancel {
            get {
                return ResourceManager.GetString("find_btnCancel", resourceCulture);
            }
        }
        
        internal static string find_btnFind {
            get {
                return ResourceManager.GetString("find_btnFind", resourceCulture);
            }
        }
        
        internal static string find_btnFindList {
            get {
                return ResourceManager.GetString("find_btnFindList", resourceCulture);
            }
        }
        
        internal static string find_btnReplace {
            get {
                return ResourceManager.GetString("find_btnReplace", resourceCulture);
            }
        }
        
        internal static string find_btnReplaceAll {
            get {
                return ResourceManager.GetString("find_btnReplaceAll", resourceCulture);
            }
        }
        
        internal static string find_cboInAll {
            get {
                return ResourceManager.GetString("find_cboInAll", resourceCulture);
            }
        }
        
        internal static string find_cboInCol {
            get {
                return ResourceManager.GetString("find_cboInCol", resourceCulture);
            }
        }
        
        internal static string find_cboInFile {
            get {
                return ResourceManager.GetString("find_cboInFile", resourceCulture);
            }
        }
        
        internal static string find_cboInSel {
            get {
                return ResourceManager.GetString("find_cboInSel", resourceCulture);
            }
        }
        
        internal static string find_cboInType {
            get {
                return ResourceManager.GetString("find_cboInType", resourceCulture);
            }
        }
        
        internal static string find_chkMatchCase {
            get {
                return ResourceManager.GetString("find_chkMatchCase", resourceCulture);
            }
        }
        
        internal static string find_chkMatchWord {
            get {
                return ResourceManager.GetString("find_chkMatchWord", resourceCulture);
            }
        }
        
        internal static string find_chkRegExp {
            get {
                return ResourceManager.GetString("find_chkRegExp", resourceCulture);
            }
        }
        
        internal static string find_chkSearchUp {
            get {
                return ResourceManager.GetString("find_chkSearchUp", resourceCulture);
            }
        }
        
        internal static string find_FindBox {
            get {
                return ResourceManager.GetString("find_FindBox", resourceCulture);
            }
        }
        
        internal static string find_grpOptions {
            get {
                return ResourceManager.GetString("find_grpOptions", resourceCulture);
            }
        }
        
        internal static string find_lblFind {
            get {
                return ResourceManager.GetString("find_lblFind", resourceCulture);
            }
        }
        
        internal static string find_lblIn {
            get {
                return ResourceManager.GetString("find_lblIn", resourceCulture);
            }
        }
        
        internal static string find_lblReplace {
            get {
                return ResourceManager.GetString("find_lblReplace", resourceCulture);
            }
        }
        
        internal static string find_mnuFindFind {
            get {
                return ResourceManager.GetString("find_mnuFindFind", resourceCulture);
            }
        }
        
        internal static string find_mnuFindNext {
            get {
                return ResourceManager.GetString("find_mnuFindNext", resourceCulture);
            }
        }
        
        internal static string find_mnuFindPrevious {
            get {
                return ResourceManager.GetString("find_mnuFindPrevious", resourceCulture);
            }
        }
        
        internal static string find_mnuFindReplace {
            get {
                return ResourceManager.GetString("find_mnuFindReplace", resourceCulture);
            }
        }
        
        internal static string find_msgNotFound {
            get {
                return ResourceManager.GetString("find_msgNotFound", resourceCulture);
            }
        }
        
        internal static string find_msgReplaceAll {
            get {
                return ResourceManager.GetString("find_msgReplaceAll", resourceCulture);
            }
        }
        
        internal static string find_msgRestart {
            get {
                return ResourceManager.GetString("find_msgRestart", resourceCulture);
            }
        }
        
        internal static string find_msgRestartReverse {
            get {
                return ResourceManager.GetString("find_msgRestartReverse", resourceCulture);
            }
        }
        
        internal static string find_tsFind {
            get {
                return ResourceManager.GetString("find_tsFind", resourceCulture);
            }
        }
        
        internal static string find_tsReplace {
            get {
                return ResourceManager.GetString("find_tsReplace", resourceCulture);
            }
        }
        
        internal static string grid_btnCancel {
            get {
                return ResourceManager.GetString("grid_btnCancel", resourceCulture);
            }
        }
        
        internal static string grid_btnOk {
            get {
                return ResourceManager.GetString("grid_btnOk", resourceCulture);
            }
        }
        
        internal static string grid_chkAutoNum {
            get {
                return ResourceManager.GetString("grid_chkAutoNum", resourceCulture);
            }
        }
        
        internal static string grid_GridPointsWindow {
            get {
                return ResourceManager.GetString("grid_GridPointsWindow", resourceCulture);
            }
        }
        
        internal static string grid_grpGrid {
            get {
                return ResourceManager.GetString("grid_grpGrid", resourceCulture);
            }
        }
        
        internal static string grid_lblCellHeight {
            get {
                return ResourceManager.GetString("grid_lblCellHeight", resourceCulture);
            }
        }
        
        internal static string grid_lblCellSize {
            get {
                return ResourceManager.GetString("grid_lblCellSize", resourceCulture);
            }
        }
        
        internal static string grid_lblCellWidth {
            get {
                return ResourceManager.GetString("grid_lblCellWidth", resourceCulture);
            }
        }
        
        internal static string grid_lblE {
            get {
                return ResourceManager.GetString("grid_lblE", resourceCulture);
            }
        }
    }
}
