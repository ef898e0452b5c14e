namespace dortavel.geodesy.geosuite.Localization {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Language() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dortavel.geodesy.geosuite.Localization.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string abou_About {
            get {
                return ResourceManager.GetString("abou_About", resourceCulture);
            }
        }
        
        internal static string abou_btnOk {
            get {
                return ResourceManager.GetString("abou_btnOk", resourceCulture);
            }
        }
        
        internal static string abou_lblCopyright {
            get {
                return ResourceManager.GetString("abou_lblCopyright", resourceCulture);
            }
        }
        
        internal static string abou_lblDevTeam {
            get {
                return ResourceManager.GetString("abou_lblDevTeam", resourceCulture);
            }
        }
        
        internal static string abou_lblDevTeamNames {
            get {
                return ResourceManager.GetString("abou_lblDevTeamNames", resourceCulture);
            }
        }
        
        internal static string abou_lblLicenseTitle {
            get {
                return ResourceManager.GetString("abou_lblLicenseTitle", resourceCulture);
            }
        }
        
        internal static string abou_lblModulesTitle {
            get {
                return ResourceManager.GetString("abou_lblModulesTitle", resourceCulture);
            }
        }
        
        internal static string abou_lblSubtitle {
            get {
                return ResourceManager.GetString("abou_lblSubtitle", resourceCulture);
            }
        }
        
        internal static string abou_lblThirdParty {
            get {
                return ResourceManager.GetString("abou_lblThirdParty", resourceCulture);
            }
        }
        
        internal static string abou_lblVersionDetails {
            get {
                return ResourceManager.GetString("abou_lblVersionDetails", resourceCulture);
            }
        }
        
        internal static string abou_mlDevTeam {
            get {
                return ResourceManager.GetString("abou_mlDevTeam", resourceCulture);
            }
        }
        
        internal static string abou_msgLimitations {
            get {
                return ResourceManager.GetString("abou_msgLimitations", resourceCulture);
            }
        }
        
        internal static string abou_msgNone {
            get {
                return ResourceManager.GetString("abou_msgNone", resourceCulture);
            }
        }
        
        internal static string batc_BatchWindow {
            get {
                return ResourceManager.GetString("batc_BatchWindow", resourceCulture);
            }
        }
        
        internal static string batc_btnCancel {
            get {
                return ResourceManager.GetString("batc_btnCancel", resourceCulture);
            }
        }
        
        internal static string batc_btnClose {
            get {
                return ResourceManager.GetString("batc_btnClose", resourceCulture);
            }
        }
        
        internal static string batc_btnFileAdd {
            get {
                return ResourceManager.GetString("batc_btnFileAdd", resourceCulture);
            }
        }
        
        internal static string batc_btnFileAddFilter {
            get {
                return ResourceManager.GetString("batc_btnFileAddFilter", resourceCulture);
            }
        }
        
        internal static string batc_btnFileAddTitle {
            get {
                return ResourceManager.GetString("batc_btnFileAddTitle", resourceCulture);
            }
        }
        
        internal static string batc_btnFileDel {
            get {
                return ResourceManager.GetString("batc_btnFileDel", resourceCulture);
            }
        }
        
        internal static string batc_btnFileFolder {
            get {
                return ResourceManager.GetString("batc_btnFileFolder", resourceCulture);
            }
        }
        
        internal static string batc_btnFileFolderDescr {
            get {
                return ResourceManager.GetString("batc_btnFileFolderDescr", resourceCulture);
            }
        }
        
        internal static string batc_btnIliChangeName {
            get {
                return ResourceManager.GetString("batc_btnIliChangeName", resourceCulture);
            }
        }
        
        internal static string batc_btnIliFile {
            get {
                return ResourceManager.GetString("batc_btnIliFile", resourceCulture);
            }
        }
        
        internal static string batc_btnOk {
            get {
                return ResourceManager.GetString("batc_btnOk", resourceCulture);
            }
        }
        
        internal static string batc_btnOneModelFile {
            get {
                return ResourceManager.GetString("batc_btnOneModelFile", resourceCulture);
            }
        }
        
        internal static string batc_btnPause {
            get {
                return ResourceManager.GetString("batc_btnPause", resourceCulture);
            }
        }
        
        internal static string batc_btnProcAdd {
            get {
                return ResourceManager.GetString("batc_btnProcAdd", resourceCulture);
            }
        }
        
        internal static string batc_btnProcDel {
            get {
                return ResourceManager.GetString("batc_btnProcDel", resourceCulture);
            }
        }
        
        internal static string batc_btnProcDown {
            get {
                return ResourceManager.GetString("batc_btnProcDown", resourceCulture);
            }
        }
        
        internal static string batc_btnProcEdit {
            get {
                return ResourceManager.GetString("batc_btnProcEdit", resourceCulture);
            }
        }
        
        internal static string batc_btnProcUp {
            get {
                return ResourceManager.GetString("batc_btnProcUp", resourceCulture);
            }
        }
        
        internal static string batc_btnResume {
            get {
                return ResourceManager.GetString("batc_btnResume", resourceCulture);
            }
        }
        
        internal static string batc_btnSaveFolder {
            get {
                return ResourceManager.GetString("batc_btnSaveFolder", resourceCulture);
            }
        }
        
        internal static string batc_btnSaveFolderDescr {
            get {
                return ResourceManager.GetString("batc_btnSaveFolderDescr", resourceCulture);
            }
        }
        
        internal static string batc_chkDxfIgnore0 {
            get {
                return ResourceManager.GetString("batc_chkDxfIgnore0", resourceCulture);
            }
        }
        
        internal static string batc_chkDxfIgnoreNotSwiss {
            get {
                return ResourceManager.GetString("batc_chkDxfIgnoreNotSwiss", resourceCulture);
            }
        }
        
        internal static string batc_chkDxfIgnoreOutsideExt {
            get {
                return ResourceManager.GetString("batc_chkDxfIgnoreOutsideExt", resourceCulture);
            }
        }
        
        internal static string batc_chkDxfRemoveUcs {
            get {
                return ResourceManager.GetString("batc_chkDxfRemoveUcs", resourceCulture);
            }
        }
        
        internal static string batc_chkIliChangeName {
            get {
                return ResourceManager.GetString("batc_chkIliChangeName", resourceCulture);
            }
        }
        
        internal static string batc_chkIliFileUseRules {
            get {
                return ResourceManager.GetString("batc_chkIliFileUseRules", resourceCulture);
            }
        }
        
        internal static string batc_chkIliIgnoreNotSwiss {
            get {
                return ResourceManager.GetString("batc_chkIliIgnoreNotSwiss", resourceCulture);
            }
        }
        
        internal static string batc_chkIliOutput {
            get {
                return ResourceManager.GetString("batc_chkIliOutput", resourceCulture);
            }
        }
        
        internal static string batc_chkSaveLog {
            get {
                return ResourceManager.GetString("batc_chkSaveLog", resourceCulture);
            }
        }
        
        internal static string batc_chkShutdown {
            get {
                return ResourceManager.GetString("batc_chkShutdown", resourceCulture);
            }
        }
        
        internal static string batc_colFileDate {
            get {
                return ResourceManager.GetString("batc_colFileDate", resourceCulture);
            }
        }

        internal static string batc_colFileFormat {
            get {
                return ResourceManager.GetString("batc_colFileFormat", resourceCulture);
            }
        }
        
        internal static string batc_colProcPos {
            get {
                return ResourceManager.GetString("batc_colProcPos", resourceCulture);
            }
        }
        
        internal static string batc_colProcName {
            get {
                return ResourceManager.GetString("batc_colProcName", resourceCulture);
            }
        }
        
        internal static string batc_colProcDetails {
            get {
                return ResourceManager.GetString("batc_colProcDetails", resourceCulture);
            }
        }
        
        internal static string batc_colFileName {
            get {
                return ResourceManager.GetString("batc_colFileName", resourceCulture);
            }
        }
        
        internal static string batc_colFileSize {
            get {
                return ResourceManager.GetString("batc_colFileSize", resourceCulture);
            }
        }
        
        internal static string batc_colFileFolder {
            get {
                return ResourceManager.GetString("batc_colFileFolder", resourceCulture);
            }
        }
        
        internal static string batc_colStatusFolder {
            get {
                return ResourceManager.GetString("batc_colStatusFolder", resourceCulture);
            }
        }
        
        internal static string batc_colStatusName {
            get {
                return ResourceManager.GetString("batc_colStatusName", resourceCulture);
            }
        }
        
        internal static string batc_colStatusObjects {
            get {
                return ResourceManager.GetString("batc_colStatusObjects", resourceCulture);
            }
        }
        
        internal static string batc_colStatusObjectsLnaus {
            get {
                return ResourceManager.GetString("batc_colStatusObjectsLnaus", resourceCulture);
            }
        }
        
        internal static string batc_colStatusProgress {
            get {
                return ResourceManager.GetString("batc_colStatusProgress", resourceCulture);
            }
        }
        
        internal static string batc_lblDxfDecimals {
            get {
                return ResourceManager.GetString("batc_lblDxfDecimals", resourceCulture);
            }
        }
        
        internal static string batc_lblIliFile {
            get {
                return ResourceManager.GetString("batc_lblIliFile", resourceCulture);
            }
        }
        
        internal static string batc_lblIliName {
            get {
                return ResourceManager.GetString("batc_lblIliName", resourceCulture);
            }
        }
        
        internal static string batc_lblOneModelFile {
            get {
                return ResourceManager.GetString("batc_lblOneModelFile", resourceCulture);
            }
        }
        
        internal static string batc_lblSaveAppendSample {
            get {
                return ResourceManager.GetString("batc_lblSaveAppendSample", resourceCulture);
            }
        }
        
        internal static string batc_lvFilesInput_notFound {
            get {
                return ResourceManager.GetString("batc_lvFilesInput_notFound", resourceCulture);
            }
        }
        
        internal static string batc_lvFilesInput_unknown {
            get {
                return ResourceManager.GetString("batc_lvFilesInput_unknown", resourceCulture);
            }
        }
        
        internal static string batc_lvFilesInput_unsupported {
            get {
                return ResourceManager.GetString("batc_lvFilesInput_unsupported", resourceCulture);
            }
        }
        
        internal static string batc_msgCommandError {
            get {
                return ResourceManager.GetString("batc_msgCommandError", resourceCulture);
            }
        }
        
        internal static string batc_msgExecCancel {
            get {
                return ResourceManager.GetString("batc_msgExecCancel", resourceCulture);
            }
        }
        
        internal static string batc_msgExecImpossible {
            get {
                return ResourceManager.GetString("batc_msgExecImpossible", resourceCulture);
            }
        }
        
        internal static string batc_msgExecLtopMesOnly {
            get {
                return ResourceManager.GetString("batc_msgExecLtopMesOnly", resourceCulture);
            }
        }
        
        internal static string batc_msgExecNoFile {
            get {
                return ResourceManager.GetString("batc_msgExecNoFile", resourceCulture);
            }
        }
        
        internal static string batc_msgExecNoIliFile {
            get {
                return ResourceManager.GetString("batc_msgExecNoIliFile", resourceCulture);
            }
        }
        
        internal static string batc_msgExecNoModule {
            get {
                return ResourceManager.GetString("batc_msgExecNoModule", resourceCulture);
            }
        }
        
        internal static string batc_msgExecNoSave {
            get {
                return ResourceManager.GetString("batc_msgExecNoSave", resourceCulture);
            }
        }
        
        internal static string batc_msgExecNoSaveAppend {
            get {
                return ResourceManager.GetString("batc_msgExecNoSaveAppend", resourceCulture);
            }
        }
        
        internal static string batc_msgExecNoSaveFolder {
            get {
                return ResourceManager.GetString("batc_msgExecNoSaveFolder", resourceCulture);
            }
        }
        
        internal static string batc_msgExecReplace {
            get {
                return ResourceManager.GetString("batc_msgExecReplace", resourceCulture);
            }
        }
        
        internal static string batc_msgExecSeveralModules {
            get {
                return ResourceManager.GetString("batc_msgExecSeveralModules", resourceCulture);
            }
        }
        
        internal static string batc_msgIliFilter {
            get {
                return ResourceManager.GetString("batc_msgIliFilter", resourceCulture);
            }
        }
        
        internal static string batc_msgIliTitleFile {
            get {
                return ResourceManager.GetString("batc_msgIliTitleFile", resourceCulture);
            }
        }
        
        internal static string batc_msgIliTitleMissing {
            get {
                return ResourceManager.GetString("batc_msgIliTitleMissing", resourceCulture);
            }
        }
        
        internal static string batc_msgItfSplitBig {
            get {
                return ResourceManager.GetString("batc_msgItfSplitBig", resourceCulture);
            }
        }
        
        internal static string batc_msgLtopDatReplaceSettings {
            get {
                return ResourceManager.GetString("batc_msgLtopDatReplaceSettings", resourceCulture);
            }
        }
        
        internal static string batc_msgOneModelFilter {
            get {
                return ResourceManager.GetString("batc_msgOneModelFilter", resourceCulture);
            }
        }
        
        internal static string batc_msgOneModelTitleFile {
            get {
                return ResourceManager.GetString("batc_msgOneModelTitleFile", resourceCulture);
            }
        }
        
        internal static string batc_msgOneModelTitleMissing {
            get {
                return ResourceManager.GetString("batc_msgOneModelTitleMissing", resourceCulture);
            }
        }
        
        internal static string batc_msgOpenFile {
            get {
                return ResourceManager.GetString("batc_msgOpenFile", resourceCulture);
            }
        }
        
        internal static string batc_msgOpenFileError {
            get {
                return ResourceManager.GetString("batc_msgOpenFileError", resourceCulture);
            }
        }
        
        internal static string batc_msgOpenFilter {
            get {
                return ResourceManager.GetString("batc_msgOpenFilter", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessActive {
            get {
                return ResourceManager.GetString("batc_msgProcessActive", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessCancelled {
            get {
                return ResourceManager.GetString("batc_msgProcessCancelled", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessError {
            get {
                return ResourceManager.GetString("batc_msgProcessError", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessInactive {
            get {
                return ResourceManager.GetString("batc_msgProcessInactive", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessingEndCancelled {
            get {
                return ResourceManager.GetString("batc_msgProcessingEndCancelled", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessingEndError {
            get {
                return ResourceManager.GetString("batc_msgProcessingEndError", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessingEndSuccess {
            get {
                return ResourceManager.GetString("batc_msgProcessingEndSuccess", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessingEndWarning {
            get {
                return ResourceManager.GetString("batc_msgProcessingEndWarning", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessOutOfMemory {
            get {
                return ResourceManager.GetString("batc_msgProcessOutOfMemory", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessSuccess {
            get {
                return ResourceManager.GetString("batc_msgProcessSuccess", resourceCulture);
            }
        }
        
        internal static string batc_msgProcessWarning {
            get {
                return ResourceManager.GetString("batc_msgProcessWarning", resourceCulture);
            }
        }
        
        internal static string batc_msgRasterTransformation {
            get {
                return ResourceManager.GetString("batc_msgRasterTransformation", resourceCulture);
            }
        }
        
        internal static string batc_msgRasterTransformerError {
            get {
                return ResourceManager.GetString("batc_msgRasterTransformerError", resourceCulture);
            }
        }
        
        internal static string batc_msgSaveFile {
            get {
                return ResourceManager.GetString("batc_msgSaveFile", resourceCulture);
            }
        }
        
        internal static string batc_msgSaveFileError {
            get {
                return ResourceManager.GetString("batc_msgSaveFileError", resourceCulture);
            }
        }
        
        internal static string batc_msgSaveFilter {
            get {
                return ResourceManager.GetString("batc_msgSaveFilter", resourceCulture);
            }
        }
        
        internal static string batc_radIliFile {
            get {
                return ResourceManager.GetString("batc_radIliFile", resourceCulture);
            }
        }
        
        internal static string batc_radIliInput {
            get {
                return ResourceManager.GetString("batc_radIliInput", resourceCulture);
            }
        }
        
        internal static string batc_radOneModelFile {
            get {
                return ResourceManager.GetString("batc_radOneModelFile", resourceCulture);
            }
        }
        
        internal static string batc_radOneModelInput {
            get {
                return ResourceManager.GetString("batc_radOneModelInput", resourceCulture);
            }
        }
        
        internal static string batc_radSaveAppend {
            get {
                return ResourceManager.GetString("batc_radSaveAppend", resourceCulture);
            }
        }
        
        internal static string batc_radSaveFolder {
            get {
                return ResourceManager.GetString("batc_radSaveFolder", resourceCulture);
            }
        }
        
        internal static string batc_tabAdalin {
            get {
                return ResourceManager.GetString("batc_tabAdalin", resourceCulture);
            }
        }
        
        internal static string batc_tabDxf {
            get {
                return ResourceManager.GetString("batc_tabDxf", resourceCulture);
            }
        }
        
        internal static string batc_tabFiles {
            get {
                return ResourceManager.GetString("batc_tabFiles", resourceCulture);
            }
        }
        
        internal static string batc_tabInterlis {
            get {
                return ResourceManager.GetString("batc_tabInterlis", resourceCulture);
            }
        }
        
        internal static string batc_tabProcessing {
            get {
                return ResourceManager.GetString("batc_tabProcessing", resourceCulture);
            }
        }
        
        internal static string batc_tabSave {
            get {
                return ResourceManager.GetString("batc_tabSave", resourceCulture);
            }
        }
        
        internal static string batc_tabStatus {
            get {
                return ResourceManager.GetString("batc_tabStatus", resourceCulture);
            }
        }
        
        internal static string batc_tsOpen {
            get {
                return ResourceManager.GetString("batc_tsOpen", resourceCulture);
            }
        }
        
        internal static string batc_tsSave {
            get {
                return ResourceManager.GetString("batc_tsSave", resourceCulture);
            }
        }
        
        internal static string batc_tsStart {
            get {
                return ResourceManager.GetString("batc_tsStart", resourceCulture);
            }
        }
        
        internal static string cad_CadWindow {
            get {
                return ResourceManager.GetString("cad_CadWindow", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadClose {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadClose", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadExport {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadExport", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadOptions {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadOptions", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadRefresh {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadRefresh", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadTabH {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadTabH", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadTabMove {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadTabMove", resourceCulture);
            }
        }
        
        internal static string cad_mnuCtxtCadTabV {
            get {
                return ResourceManager.GetString("cad_mnuCtxtCadTabV", resourceCulture);
            }
        }
        
        internal static string calc_btnCalc {
            get {
                return ResourceManager.GetString("calc_btnCalc", resourceCulture);
            }
        }
        
        internal static string calc_btnOk {
            get {
                return ResourceManager.GetString("calc_btnOk", resourceCulture);
            }
        }
        
        internal static string calc_CalculationResultWindow {
            get {
                return ResourceManager.GetString("calc_CalculationResultWindow", resourceCulture);
            }
        }
        
        internal static string calc_colResFile {
            get {
                return ResourceManager.GetString("calc_colResFile", resourceCulture);
            }
        }
        
        internal static string calc_colResMessage {
            get {
                return ResourceManager.GetString("calc_colResMessage", resourceCulture);
            }
        }
        
        internal static string calc_colResStatus {
            get {
                return ResourceManager.GetString("calc_colResStatus", resourceCulture);
            }
        }
        
        internal static string calc_lblTitleCancelled {
            get {
                return ResourceManager.GetString("calc_lblTitleCancelled", resourceCulture);
            }
        }
        
        internal static string calc_lblTitleError {
            get {
                return ResourceManager.GetString("calc_lblTitleError", resourceCulture);
            }
        }
        
        internal static string calc_lblTitleSuccess {
            get {
                return ResourceManager.GetString("calc_lblTitleSuccess", resourceCulture);
            }
        }
        
        internal static string calc_lblTitleWarning {
            get {
                return ResourceManager.GetString("calc_lblTitleWarning", resourceCulture);
            }
        }
        
        internal static string calc_lblWarnings {
            get {
                return ResourceManager.GetString("calc_lblWarnings", resourceCulture);
            }
        }
        
        internal static string calc_lblWarningsPopup {
            get {
                return ResourceManager.GetString("calc_lblWarningsPopup", resourceCulture);
            }
        }
        
        internal static string calc_mnuFileCopy {
            get {
                return ResourceManager.GetString("calc_mnuFileCopy", resourceCulture);
            }
        }
        
        internal static string calc_mnuFileNext {
            get {
                return ResourceManager.GetString("calc_mnuFileNext", resourceCulture);
            }
        }
        
        internal static string calc_mnuFileOpenInput {
            get {
                return ResourceManager.GetString("calc_mnuFileOpenInput", resourceCulture);
            }
        }
        
        internal static string calc_mnuFileOpenLog {
            get {
                return ResourceManager.GetString("calc_mnuFileOpenLog", resourceCulture);
            }
        }
        
        internal static string calc_mnuFileOpenOutput {
            get {
                return ResourceManager.GetString("calc_mnuFileOpenOutput", resourceCulture);
            }
        }
        
        internal static string calc_mnuFileOpenReport {
            get {
                return ResourceManager.GetString("calc_mnuFileOpenReport", resourceCulture);
            }
        }
        
        internal static string calc_mnuFilePrevious {
            get {
                return ResourceManager.GetString("calc_mnuFilePrevious", resourceCulture);
            }
        }
        
        internal static string calc_msgDepCalcInput {
            get {
                return ResourceManager.GetString("calc_msgDepCalcInput", resourceCulture);
            }
        }
        
        internal static string calc_msgDepCoordinatesFilePath {
            get {
                return ResourceManager.GetString("calc_msgDepCoordinatesFilePath", resourceCulture);
            }
        }
        
        internal static string calc_msgDepFineltraFile {
            get {
                return ResourceManager.GetString("calc_msgDepFineltraFile", resourceCulture);
            }
        }
        
        internal static string calc_msgDepGridFile {
            get {
                return ResourceManager.GetString("calc_msgDepGridFile", resourceCulture);
            }
        }
        
        internal static string calc_msgDepInputSupportPointsFile {
            get {
                return ResourceManager.GetString("calc_msgDepInputSupportPointsFile", resourceCulture);
            }
        }
        
        internal static string calc_msgDepOutputSupportPointsFile {
            get {
                return ResourceManager.GetString("calc_msgDepOutputSupportPointsFile", resourceCulture);
            }
        }
        
        internal static string calc_msgMessageWarnings {
            get {
                return ResourceManager.GetString("calc_msgMessageWarnings", resourceCulture);
            }
        }
        
        internal static string calc_msgTempFile {
            get {
                return ResourceManager.GetString("calc_msgTempFile", resourceCulture);
            }
        }
        
        internal static string colu_btnCancel {
            get {
                return ResourceManager.GetString("colu_btnCancel", resourceCulture);
            }
        }
        
        internal static string colu_btnCheck {
            get {
                return ResourceManager.GetString("colu_btnCheck", resourceCulture);
            }
        }
        
        internal static string colu_btnOk {
            get {
                return ResourceManager.GetString("colu_btnOk", resourceCulture);
            }
        }
        
        internal static string colu_ColUpdateWindow {
            get {
                return ResourceManager.GetString("colu_ColUpdateWindow", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuCol {
            get {
                return ResourceManager.GetString("colu_ctxtMnuCol", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuCst {
            get {
                return ResourceManager.GetString("colu_ctxtMnuCst", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuFunc {
            get {
                return ResourceManager.GetString("colu_ctxtMnuFunc", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuOp {
            get {
                return ResourceManager.GetString("colu_ctxtMnuOp", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuRecent {
            get {
                return ResourceManager.GetString("colu_ctxtMnuRecent", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuRef {
            get {
                return ResourceManager.GetString("colu_ctxtMnuRef", resourceCulture);
            }
        }
        
        internal static string colu_ctxtMnuVar {
            get {
                return ResourceManager.GetString("colu_ctxtMnuVar", resourceCulture);
            }
        }
        
        internal static string colu_grpApply {
            get {
                return ResourceManager.GetString("colu_grpApply", resourceCulture);
            }
        }
        
        internal static string colu_lblExpr {
            get {
                return ResourceManager.GetString("colu_lblExpr", resourceCulture);
            }
        }
        
        internal static string colu_lblExprNote {
            get {
                return ResourceManager.GetString("colu_lblExprNote", resourceCulture);
            }
        }
        
        internal static string colu_msgApplyErrors {
            get {
                return ResourceManager.GetString("colu_msgApplyErrors", resourceCulture);
            }
        }
        
        internal static string colu_msgApplyExprWarning {
            get {
                return ResourceManager.GetString("colu_msgApplyExprWarning", resourceCulture);
            }
        }
        
        internal static string colu_msgCheck {
            get {
                return ResourceManager.GetString("colu_msgCheck", resourceCulture);
            }
        }
        
        internal static string colu_msgExprColumnError {
            get {
                return ResourceManager.GetString("colu_msgExprColumnError", resourceCulture);
            }
        }
        
        internal static string colu_msgExprError {
            get {
                return ResourceManager.GetString("colu_msgExprError", resourceCulture);
            }
        }
        
        internal static string colu_msgExprNullError {
            get {
                return ResourceManager.GetString("colu_msgExprNullError", resourceCulture);
            }
        }
        
        internal static string colu_msgExprTypeError {
            get {
                return ResourceManager.GetString("colu_msgExprTypeError", resourceCulture);
            }
        }
        
        internal static string colu_msgExprWarning {
            get {
                return ResourceManager.GetString("colu_msgExprWarning", resourceCulture);
            }
        }
        
        internal static string colu_radApplyFile {
            get {
                return ResourceManager.GetString("colu_radApplyFile", resourceCulture);
            }
        }
        
        internal static string colu_radApplyGroup {
            get {
                return ResourceManager.GetString("colu_radApplyGroup", resourceCulture);
            }
        }
        
        internal static string colu_radApplySel {
            get {
                return ResourceManager.GetString("colu_radApplySel", resourceCulture);
            }
        }
        
        internal static string comp_btnCancel {
            get {
                return ResourceManager.GetString("comp_btnCancel", resourceCulture);
            }
        }
        
        internal static string comp_btnCheckAll {
            get {
                return ResourceManager.GetString("comp_btnCheckAll", resourceCulture);
            }
        }
        
        internal static string comp_btnMoveDown {
            get {
                return ResourceManager.GetString("comp_btnMoveDown", resourceCulture);
            }
        }
        
        internal static string comp_btnMoveUp {
            get {
                return ResourceManager.GetString("comp_btnMoveUp", resourceCulture);
            }
        }
        
        internal static string comp_btnOk {
            get {
                return ResourceManager.GetString("comp_btnOk", resourceCulture);
            }
        }
        
        internal static string comp_cboMode0 {
            get {
                return ResourceManager.GetString("comp_cboMode0", resourceCulture);
            }
        }
        
        internal static string comp_cboMode1 {
            get {
                return ResourceManager.GetString("comp_cboMode1", resourceCulture);
            }
        }
        
        internal static string comp_cboMode2 {
            get {
                return ResourceManager.GetString("comp_cboMode2", resourceCulture);
            }
        }
        
        internal static string comp_cboType0 {
            get {
                return ResourceManager.GetString("comp_cboType0", resourceCulture);
            }
        }
        
        internal static string comp_cboType1 {
            get {
                return ResourceManager.GetString("comp_cboType1", resourceCulture);
            }
        }
        
        internal static string comp_chkComputeMeans {
            get {
                return ResourceManager.GetString("comp_chkComputeMeans", resourceCulture);
            }
        }
        
        internal static string comp_chkOffset {
            get {
                return ResourceManager.GetString("comp_chkOffset", resourceCulture);
            }
        }
        
        internal static string comp_colFileFolder {
            get {
                return ResourceManager.GetString("comp_colFileFolder", resourceCulture);
            }
        }
        
        internal static string comp_colFileName {
            get {
                return ResourceManager.GetString("comp_colFileName", resourceCulture);
            }
        }
        
        internal static string comp_colId {
            get {
                return ResourceManager.GetString("comp_colId", resourceCulture);
            }
        }
        
        internal static string comp_ComparisonWindow {
            get {
                return ResourceManager.GetString("comp_ComparisonWindow", resourceCulture);
            }
        }
        
        internal static string comp_grpFiles {
            get {
                return ResourceManager.GetString("comp_grpFiles", resourceCulture);
            }
        }
        
        internal static string comp_grpSettings {
            get {
                return ResourceManager.GetString("comp_grpSettings", resourceCulture);
            }
        }
        
        internal static string comp_lblMode {
            get {
                return ResourceManager.GetString("comp_lblMode", resourceCulture);
            }
        }
        
        internal static string comp_lblOffsetE {
            get {
                return ResourceManager.GetString("comp_lblOffsetE", resourceCulture);
            }
        }
        
        internal static string comp_lblOffsetH {
            get {
                return ResourceManager.GetString("comp_lblOffsetH", resourceCulture);
            }
        }
        
        internal static string comp_lblOffsetN {
            get {
                return ResourceManager.GetString("comp_lblOffsetN", resourceCulture);
            }
        }
        
        internal static string comp_lblType {
            get {
                return ResourceManager.GetString("comp_lblType", resourceCulture);
            }
        }
        
        internal static string comp_lvFiles_notSaved {
            get {
                return ResourceManager.GetString("comp_lvFiles_notSaved", resourceCulture);
            }
        }
        
        internal static string comp_msgFileTypeError {
            get {
                return ResourceManager.GetString("comp_msgFileTypeError", resourceCulture);
            }
        }
        
        internal static string comp_msgFileTypesError {
            get {
                return ResourceManager.GetString("comp_msgFileTypesError", resourceCulture);
            }
        }
        
        internal static string comp_msgInputError {
            get {
                return ResourceManager.GetString("comp_msgInputError", resourceCulture);
            }
        }
        
        internal static string comp_msgInputFilesError {
            get {
                return ResourceManager.GetString("comp_msgInputFilesError", resourceCulture);
            }
        }
        
        internal static string comp_msgInputModeError {
            get {
                return ResourceManager.GetString("comp_msgInputModeError", resourceCulture);
            }
        }
        
        internal static string comp_msgInputNumericalError {
            get {
                return ResourceManager.GetString("comp_msgInputNumericalError", resourceCulture);
            }
        }
        
        internal static string comp_msgInputTypeError {
            get {
                return ResourceManager.GetString("comp_msgInputTypeError", resourceCulture);
            }
        }
    }
}
