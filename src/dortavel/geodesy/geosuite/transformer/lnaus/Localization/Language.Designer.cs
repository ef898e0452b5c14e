namespace dortavel.geodesy.geosuite.transformer.lnaus.Localization {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dortavel.geodesy.geosuite.transformer.lnaus.Localization.Language", typeof(Language).Assembly);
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
        
        internal static string main_chkOption1 {
            get {
                return ResourceManager.GetString("main_chkOption1", resourceCulture);
            }
        }
        
        internal static string main_chkOption2 {
            get {
                return ResourceManager.GetString("main_chkOption2", resourceCulture);
            }
        }
        
        internal static string main_chkOption3 {
            get {
                return ResourceManager.GetString("main_chkOption3", resourceCulture);
            }
        }
        
        internal static string main_chkOption4 {
            get {
                return ResourceManager.GetString("main_chkOption4", resourceCulture);
            }
        }
        
        internal static string main_colSetInpFile {
            get {
                return ResourceManager.GetString("main_colSetInpFile", resourceCulture);
            }
        }
        
        internal static string main_MainForm {
            get {
                return ResourceManager.GetString("main_MainForm", resourceCulture);
            }
        }
        
        internal static string main_msgSaveMergedFileFilter {
            get {
                return ResourceManager.GetString("main_msgSaveMergedFileFilter", resourceCulture);
            }
        }
        
        internal static string para_btnAdjOptEdit {
            get {
                return ResourceManager.GetString("para_btnAdjOptEdit", resourceCulture);
            }
        }
        
        internal static string para_btnCalibrLevelPoleEdit {
            get {
                return ResourceManager.GetString("para_btnCalibrLevelPoleEdit", resourceCulture);
            }
        }
        
        internal static string para_btnCorrInstrAdd {
            get {
                return ResourceManager.GetString("para_btnCorrInstrAdd", resourceCulture);
            }
        }
        
        internal static string para_btnCorrInstrDel {
            get {
                return ResourceManager.GetString("para_btnCorrInstrDel", resourceCulture);
            }
        }
        
        internal static string para_btnCorrInstrEdit {
            get {
                return ResourceManager.GetString("para_btnCorrInstrEdit", resourceCulture);
            }
        }
        
        internal static string para_btnImport {
            get {
                return ResourceManager.GetString("para_btnImport", resourceCulture);
            }
        }
        
        internal static string para_btnInterpolOptEdit {
            get {
                return ResourceManager.GetString("para_btnInterpolOptEdit", resourceCulture);
            }
        }
        
        internal static string para_btnLevelPoleOptEdit {
            get {
                return ResourceManager.GetString("para_btnLevelPoleOptEdit", resourceCulture);
            }
        }
        
        internal static string para_btnMeasSelEdit {
            get {
                return ResourceManager.GetString("para_btnMeasSelEdit", resourceCulture);
            }
        }
        
        internal static string para_btnMeasureFind {
            get {
                return ResourceManager.GetString("para_btnMeasureFind", resourceCulture);
            }
        }
        
        internal static string para_btnOk {
            get {
                return ResourceManager.GetString("para_btnOk", resourceCulture);
            }
        }
        
        internal static string para_btnPointsEdit {
            get {
                return ResourceManager.GetString("para_btnPointsEdit", resourceCulture);
            }
        }
        
        internal static string para_btnPointsFind {
            get {
                return ResourceManager.GetString("para_btnPointsFind", resourceCulture);
            }
        }
        
        internal static string para_btnReset {
            get {
                return ResourceManager.GetString("para_btnReset", resourceCulture);
            }
        }
        
        internal static string para_btnStdDevReload {
            get {
                return ResourceManager.GetString("para_btnStdDevReload", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrInstr0 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrInstr0", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrInstr1 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrInstr1", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrInstr2 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrInstr2", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrLevelPole0 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrLevelPole0", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrLevelPole1 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrLevelPole1", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrLevelPole2 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrLevelPole2", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrLevelPole3 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrLevelPole3", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrLevelPole4 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrLevelPole4", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeCorrLevelPole5 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeCorrLevelPole5", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeInt0 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeInt0", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeInt1 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeInt1", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeInt2 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeInt2", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeInt3 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeInt3", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeInt4 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeInt4", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut0 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut0", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut1 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut1", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut2 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut2", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut3 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut3", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut4 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut4", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut5 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut5", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut6 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut6", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut7 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut7", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut8 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut8", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeOut9 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeOut9", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSel0 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSel0", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSel1 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSel1", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSel2 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSel2", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink0 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink0", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink1 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink1", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink2 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink2", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink3 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink3", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink4 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink4", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink5 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink5", resourceCulture);
            }
        }
        
        internal static string para_cboAdjTypeSink6 {
            get {
                return ResourceManager.GetString("para_cboAdjTypeSink6", resourceCulture);
            }
        }
        
        internal static string para_cboLanguage0 {
            get {
                return ResourceManager.GetString("para_cboLanguage0", resourceCulture);
            }
        }
        
        internal static string para_cboLanguage1 {
            get {
                return ResourceManager.GetString("para_cboLanguage1", resourceCulture);
            }
        }
        
        internal static string para_cboLanguage2 {
            get {
                return ResourceManager.GetString("para_cboLanguage2", resourceCulture);
            }
        }
        
        internal static string para_cboLanguage3 {
            get {
                return ResourceManager.GetString("para_cboLanguage3", resourceCulture);
            }
        }
        
        internal static string para_cboLayoutPrint0 {
            get {
                return ResourceManager.GetString("para_cboLayoutPrint0", resourceCulture);
            }
        }
        
        internal static string para_cboLayoutPrint1 {
            get {
                return ResourceManager.GetString("para_cboLayoutPrint1", resourceCulture);
            }
        }
        
        internal static string para_cboLayoutPrint2 {
            get {
                return ResourceManager.GetString("para_cboLayoutPrint2", resourceCulture);
            }
        }
        
        internal static string para_cboSurveyType0 {
            get {
                return ResourceManager.GetString("para_cboSurveyType0", resourceCulture);
            }
        }
        
        internal static string para_cboSurveyType1 {
            get {
                return ResourceManager.GetString("para_cboSurveyType1", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName0 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName0", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName1 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName1", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName2 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName2", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName3 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName3", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName4 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName4", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName5 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName5", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName6 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName6", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName7 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName7", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName8 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName8", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsName9 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsName9", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote0 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote0", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote1 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote1", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote2 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote2", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote3 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote3", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote4 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote4", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote5 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote5", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote6 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote6", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote7 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote7", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote8 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote8", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsNote9 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsNote9", resourceCulture);
            }
        }
        
        internal static string para_cellGridAdjSettingsTooltip8 {
            get {
                return ResourceManager.GetString("para_cellGridAdjSettingsTooltip8", resourceCulture);
            }
        }
        
        internal static string para_cellGridCorrLevelPoleSettingsNote0 {
            get {
                return ResourceManager.GetString("para_cellGridCorrLevelPoleSettingsNote0", resourceCulture);
            }
        }
        
        internal static string para_cellGridCorrLevelPoleSettingsNote1 {
            get {
                return ResourceManager.GetString("para_cellGridCorrLevelPoleSettingsNote1", resourceCulture);
            }
        }
        
        internal static string para_cellGridCorrLevelPoleSettingsNote2 {
            get {
                return ResourceManager.GetString("para_cellGridCorrLevelPoleSettingsNote2", resourceCulture);
            }
        }
        
        internal static string para_cellGridCorrLevelPoleSettingsNote3 {
            get {
                return ResourceManager.GetString("para_cellGridCorrLevelPoleSettingsNote3", resourceCulture);
            }
        }
        
        internal static string para_cellGridCorrLevelPoleSettingsNote4 {
            get {
                return ResourceManager.GetString("para_cellGridCorrLevelPoleSettingsNote4", resourceCulture);
            }
        }
        
        internal static string para_cellGridCorrLevelPoleSettingsNote5 {
            get {
                return ResourceManager.GetString("para_cellGridCorrLevelPoleSettingsNote5", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsName0 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsName0", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsName1 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsName1", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsName2 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsName2", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsName3 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsName3", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsName4 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsName4", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsNote0 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsNote0", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsNote1 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsNote1", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsNote2 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsNote2", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsNote3 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsNote3", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsNote4 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsNote4", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsResult0 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsResult0", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsResult1 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsResult1", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsResult2 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsResult2", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsResult3 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsResult3", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsResult4 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsResult4", resourceCulture);
            }
        }
        
        internal static string para_cellGridInterpolSettingsTooltip1 {
            get {
                return ResourceManager.GetString("para_cellGridInterpolSettingsTooltip1", resourceCulture);
            }
        }
        
        internal static string para_cellGridMeasSelTooltipMeasRejected {
            get {
                return ResourceManager.GetString("para_cellGridMeasSelTooltipMeasRejected", resourceCulture);
            }
        }
        
        internal static string para_chkAdjTypeSelCalibrFile {
            get {
                return ResourceManager.GetString("para_chkAdjTypeSelCalibrFile", resourceCulture);
            }
        }
        
        internal static string para_chkAutoCompleteCorrInstr {
            get {
                return ResourceManager.GetString("para_chkAutoCompleteCorrInstr", resourceCulture);
            }
        }
        
        internal static string para_chkInclRejectedMeas {
            get {
                return ResourceManager.GetString("para_chkInclRejectedMeas", resourceCulture);
            }
        }
        
        internal static string para_chkInclTempPts {
            get {
                return ResourceManager.GetString("para_chkInclTempPts", resourceCulture);
            }
        }
        
        internal static string para_chkInstrSel {
            get {
                return ResourceManager.GetString("para_chkInstrSel", resourceCulture);
            }
        }
        
        internal static string para_chkLevelPoleEpochSel {
            get {
                return ResourceManager.GetString("para_chkLevelPoleEpochSel", resourceCulture);
            }
        }
        
        internal static string para_chkOutLog {
            get {
                return ResourceManager.GetString("para_chkOutLog", resourceCulture);
            }
        }
        
        internal static string para_chkOutOldFas {
            get {
                return ResourceManager.GetString("para_chkOutOldFas", resourceCulture);
            }
        }
        
        internal static string para_chkOutOldPro {
            get {
                return ResourceManager.GetString("para_chkOutOldPro", resourceCulture);
            }
        }
        
        internal static string para_chkPlotInstrCorr {
            get {
                return ResourceManager.GetString("para_chkPlotInstrCorr", resourceCulture);
            }
        }
        
        internal static string para_chkPlotLevelingCorr {
            get {
                return ResourceManager.GetString("para_chkPlotLevelingCorr", resourceCulture);
            }
        }
        
        internal static string para_chkSelectedPts {
            get {
                return ResourceManager.GetString("para_chkSelectedPts", resourceCulture);
            }
        }
        
        internal static string para_chkTemperature {
            get {
                return ResourceManager.GetString("para_chkTemperature", resourceCulture);
            }
        }
        
        internal static string para_chkTopo {
            get {
                return ResourceManager.GetString("para_chkTopo", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings0 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings0", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings1 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings1", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings2 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings2", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings3 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings3", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings4 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings4", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings5 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings5", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings6 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings6", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings7 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings7", resourceCulture);
            }
        }
        
        internal static string para_colGridAdjSettings8 {
            get {
                return ResourceManager.GetString("para_colGridAdjSettings8", resourceCulture);
            }
        }
        
        internal static string para_colGridCalibrLevelPoles0 {
            get {
                return ResourceManager.GetString("para_colGridCalibrLevelPoles0", resourceCulture);
            }
        }
        
        internal static string para_colGridCalibrLevelPoles1 {
            get {
                return ResourceManager.GetString("para_colGridCalibrLevelPoles1", resourceCulture);
            }
        }
        
        internal static string para_colGridCalibrLevelPoles2 {
            get {
                return ResourceManager.GetString("para_colGridCalibrLevelPoles2", resourceCulture);
            }
        }
        
        internal static string para_colGridCalibrLevelPoles3 {
            get {
                return ResourceManager.GetString("para_colGridCalibrLevelPoles3", resourceCulture);
            }
        }
        
        internal static string para_colGridCalibrLevelPoles4 {
            get {
                return ResourceManager.GetString("para_colGridCalibrLevelPoles4", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrInstr0 {
            get {
                return ResourceManager.GetString("para_colGridCorrInstr0", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrInstr1 {
            get {
                return ResourceManager.GetString("para_colGridCorrInstr1", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrInstr2 {
            get {
                return ResourceManager.GetString("para_colGridCorrInstr2", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrInstr3 {
            get {
                return ResourceManager.GetString("para_colGridCorrInstr3", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrInstr4 {
            get {
                return ResourceManager.GetString("para_colGridCorrInstr4", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings0 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings0", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings1 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings1", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings2 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings2", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings3 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings3", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings4 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings4", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings5 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings5", resourceCulture);
            }
        }
        
        internal static string para_colGridCorrLevelPoleSettings6 {
            get {
                return ResourceManager.GetString("para_colGridCorrLevelPoleSettings6", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings0 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings0", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings1 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings1", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings2 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings2", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings3 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings3", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings4 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings4", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings5 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings5", resourceCulture);
            }
        }
        
        internal static string para_colGridInterpolSettings6 {
            get {
                return ResourceManager.GetString("para_colGridInterpolSettings6", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel0 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel0", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel1 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel1", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel2 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel2", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel3 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel3", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel4 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel4", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel5 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel5", resourceCulture);
            }
        }
        
        internal static string para_colGridMeasSel6 {
            get {
                return ResourceManager.GetString("para_colGridMeasSel6", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints0 {
            get {
                return ResourceManager.GetString("para_colGridPoints0", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints1 {
            get {
                return ResourceManager.GetString("para_colGridPoints1", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints2 {
            get {
                return ResourceManager.GetString("para_colGridPoints2", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints3 {
            get {
                return ResourceManager.GetString("para_colGridPoints3", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints4 {
            get {
                return ResourceManager.GetString("para_colGridPoints4", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints5 {
            get {
                return ResourceManager.GetString("para_colGridPoints5", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints6 {
            get {
                return ResourceManager.GetString("para_colGridPoints6", resourceCulture);
            }
        }
        
        internal static string para_colGridPoints7 {
            get {
                return ResourceManager.GetString("para_colGridPoints7", resourceCulture);
            }
        }
        
        internal static string para_grpAdjSettings {
            get {
                return ResourceManager.GetString("para_grpAdjSettings", resourceCulture);
            }
        }
        
        internal static string para_grpAdjType {
            get {
                return ResourceManager.GetString("para_grpAdjType", resourceCulture);
            }
        }
        
        internal static string para_grpApplication {
            get {
                return ResourceManager.GetString("para_grpApplication", resourceCulture);
            }
        }
        
        internal static string para_grpCalibrLevelPoles {
            get {
                return ResourceManager.GetString("para_grpCalibrLevelPoles", resourceCulture);
            }
        }
        
        internal static string para_grpCorrFile {
            get {
                return ResourceManager.GetString("para_grpCorrFile", resourceCulture);
            }
        }
        
        internal static string para_grpCorrInstr {
            get {
                return ResourceManager.GetString("para_grpCorrInstr", resourceCulture);
            }
        }
        
        internal static string para_grpCorrLevelPolesSettings {
            get {
                return ResourceManager.GetString("para_grpCorrLevelPolesSettings", resourceCulture);
            }
        }
        
        internal static string para_grpInstrFile {
            get {
                return ResourceManager.GetString("para_grpInstrFile", resourceCulture);
            }
        }
        
        internal static string para_grpInterpolFile {
            get {
                return ResourceManager.GetString("para_grpInterpolFile", resourceCulture);
            }
        }
        
        internal static string para_grpInterpolSettings {
            get {
                return ResourceManager.GetString("para_grpInterpolSettings", resourceCulture);
            }
        }
        
        internal static string para_grpLevelPoleFile {
            get {
                return ResourceManager.GetString("para_grpLevelPoleFile", resourceCulture);
            }
        }
        
        internal static string para_grpMeasSelection {
            get {
                return ResourceManager.GetString("para_grpMeasSelection", resourceCulture);
            }
        }
        
        internal static string para_grpMeasSelFile {
            get {
                return ResourceManager.GetString("para_grpMeasSelFile", resourceCulture);
            }
        }
        
        internal static string para_grpPlots {
            get {
                return ResourceManager.GetString("para_grpPlots", resourceCulture);
            }
        }
        
        internal static string para_grpPoints {
            get {
                return ResourceManager.GetString("para_grpPoints", resourceCulture);
            }
        }
        
        internal static string para_grpReports {
            get {
                return ResourceManager.GetString("para_grpReports", resourceCulture);
            }
        }
        
        internal static string para_grpSinkingRates {
            get {
                return ResourceManager.GetString("para_grpSinkingRates", resourceCulture);
            }
        }
        
        internal static string para_grpStdDevLeveling {
            get {
                return ResourceManager.GetString("para_grpStdDevLeveling", resourceCulture);
            }
        }
        
        internal static string para_grpTopologyFile {
            get {
                return ResourceManager.GetString("para_grpTopologyFile", resourceCulture);
            }
        }
        
        internal static string para_lblAdjTypeCorrInstr {
            get {
                return ResourceManager.GetString("para_lblAdjTypeCorrInstr", resourceCulture);
            }
        }
        
        internal static string para_lblAdjTypeCorrLevelPole {
            get {
                return ResourceManager.GetString("para_lblAdjTypeCorrLevelPole", resourceCulture);
            }
        }
        
        internal static string para_lblAdjTypeInt {
            get {
                return ResourceManager.GetString("para_lblAdjTypeInt", resourceCulture);
            }
        }
        
        internal static string para_lblAdjTypeOut {
            get {
                return ResourceManager.GetString("para_lblAdjTypeOut", resourceCulture);
            }
        }
        
        internal static string para_lblAdjTypeSel {
            get {
                return ResourceManager.GetString("para_lblAdjTypeSel", resourceCulture);
            }
        }
        
        internal static string para_lblAdjTypeSink {
            get {
                return ResourceManager.GetString("para_lblAdjTypeSink", resourceCulture);
            }
        }
        
        internal static string para_lblCalibrFileLevelPole {
            get {
                return ResourceManager.GetString("para_lblCalibrFileLevelPole", resourceCulture);
            }
        }
        
        internal static string para_lblColor {
            get {
                return ResourceManager.GetString("para_lblColor", resourceCulture);
            }
        }
        
        internal static string para_lblCorrFileInstr {
            get {
                return ResourceManager.GetString("para_lblCorrFileInstr", resourceCulture);
            }
        }
        
        internal static string para_lblDataset {
            get {
                return ResourceManager.GetString("para_lblDataset", resourceCulture);
            }
        }
        
        internal static string para_lblFreeNoteCorrInstr {
            get {
                return ResourceManager.GetString("para_lblFreeNoteCorrInstr", resourceCulture);
            }
        }
        
        internal static string para_lblFreeNoteLevelPole {
            get {
                return ResourceManager.GetString("para_lblFreeNoteLevelPole", resourceCulture);
            }
        }
        
        internal static string para_lblFreeNoteMeasSel {
            get {
                return ResourceManager.GetString("para_lblFreeNoteMeasSel", resourceCulture);
            }
        }
        
        internal static string para_lblInstr {
            get {
                return ResourceManager.GetString("para_lblInstr", resourceCulture);
            }
        }
        
        internal static string para_lblInterpolFile {
            get {
                return ResourceManager.GetString("para_lblInterpolFile", resourceCulture);
            }
        }
        
        internal static string para_lblLanguage {
            get {
                return ResourceManager.GetString("para_lblLanguage", resourceCulture);
            }
        }
        
        internal static string para_lblLayoutPrint {
            get {
                return ResourceManager.GetString("para_lblLayoutPrint", resourceCulture);
            }
        }
        
        internal static string para_lblLevelingCorrected {
            get {
                return ResourceManager.GetString("para_lblLevelingCorrected", resourceCulture);
            }
        }
        
        internal static string para_lblLevelingUncorrected {
            get {
                return ResourceManager.GetString("para_lblLevelingUncorrected", resourceCulture);
            }
        }
        
        internal static string para_lblLimitPoint {
            get {
                return ResourceManager.GetString("para_lblLimitPoint", resourceCulture);
            }
        }
        
        internal static string para_lblLineStyle {
            get {
                return ResourceManager.GetString("para_lblLineStyle", resourceCulture);
            }
        }
        
        internal static string para_lblMeasSelFile {
            get {
                return ResourceManager.GetString("para_lblMeasSelFile", resourceCulture);
            }
        }
        
        internal static string para_lblPointsCount {
            get {
                return ResourceManager.GetString("para_lblPointsCount", resourceCulture);
            }
        }
        
        internal static string para_lblRoundingAlt {
            get {
                return ResourceManager.GetString("para_lblRoundingAlt", resourceCulture);
            }
        }
        
        internal static string para_lblSinkingPerAsphaltPos {
            get {
                return ResourceManager.GetString("para_lblSinkingPerAsphaltPos", resourceCulture);
            }
        }
        
        internal static string para_lblSinkingPerSolidPos {
            get {
                return ResourceManager.GetString("para_lblSinkingPerSolidPos", resourceCulture);
            }
        }
        
        internal static string para_lblStdDevLeveling {
            get {
                return ResourceManager.GetString("para_lblStdDevLeveling", resourceCulture);
            }
        }
        
        internal static string para_lblStdDevLtop {
            get {
                return ResourceManager.GetString("para_lblStdDevLtop", resourceCulture);
            }
        }
        
        internal static string para_lblSurveyType {
            get {
                return ResourceManager.GetString("para_lblSurveyType", resourceCulture);
            }
        }
        
        internal static string para_lblTemperature {
            get {
                return ResourceManager.GetString("para_lblTemperature", resourceCulture);
            }
        }
        
        internal static string para_lblTopo {
            get {
                return ResourceManager.GetString("para_lblTopo", resourceCulture);
            }
        }
        
        internal static string para_msgClearGrid {
            get {
                return ResourceManager.GetString("para_msgClearGrid", resourceCulture);
            }
        }
        
        internal static string para_msgClearPoints {
            get {
                return ResourceManager.GetString("para_msgClearPoints", resourceCulture);
            }
        }
        
        internal static string para_msgDataLoadSuccess {
            get {
                return ResourceManager.GetString("para_msgDataLoadSuccess", resourceCulture);
            }
        }
        
        internal static string para_msgEditInstrError {
            get {
                return ResourceManager.GetString("para_msgEditInstrError", resourceCulture);
            }
        }
        
        internal static string para_msgExportOptFile {
            get {
                return ResourceManager.GetString("para_msgExportOptFile", resourceCulture);
            }
        }
        
        internal static string para_msgFixedPointsError {
            get {
                return ResourceManager.GetString("para_msgFixedPointsError", resourceCulture);
            }
        }
        
        internal static string para_msgImportOptFile {
            get {
                return ResourceManager.GetString("para_msgImportOptFile", resourceCulture);
            }
        }
        
        internal static string para_msgImportOptFileFilter {
            get {
                return ResourceManager.GetString("para_msgImportOptFileFilter", resourceCulture);
            }
        }
        
        internal static string para_msgInputInstrFileError {
            get {
                return ResourceManager.GetString("para_msgInputInstrFileError", resourceCulture);
            }
        }
        
        internal static string para_msgInputInterpolFileError {
            get {
                return ResourceManager.GetString("para_msgInputInterpolFileError", resourceCulture);
            }
        }
        
        internal static string para_msgInputLevelPoleFileError {
            get {
                return ResourceManager.GetString("para_msgInputLevelPoleFileError", resourceCulture);
            }
        }
        
        internal static string para_msgInputMeasSelFileError {
            get {
                return ResourceManager.GetString("para_msgInputMeasSelFileError", resourceCulture);
            }
        }
        
        internal static string para_msgInputTopoFileError {
            get {
                return ResourceManager.GetString("para_msgInputTopoFileError", resourceCulture);
            }
        }
        
        internal static string para_msgInstrFileMissing {
            get {
                return ResourceManager.GetString("para_msgInstrFileMissing", resourceCulture);
            }
        }
        
        internal static string para_msgLevelPoleFileMissing {
            get {
                return ResourceManager.GetString("para_msgLevelPoleFileMissing", resourceCulture);
            }
        }
        
        internal static string para_msgLnausDatError {
            get {
                return ResourceManager.GetString("para_msgLnausDatError", resourceCulture);
            }
        }
        
        internal static string para_msgLnausExeError {
            get {
                return ResourceManager.GetString("para_msgLnausExeError", resourceCulture);
            }
        }
        
        internal static string para_msgLnausExeNotFound {
            get {
                return ResourceManager.GetString("para_msgLnausExeNotFound", resourceCulture);
            }
        }
        
        internal static string para_msgLnausLatError {
            get {
                return ResourceManager.GetString("para_msgLnausLatError", resourceCulture);
            }
        }
        
        internal static string para_msgLnausSelError {
            get {
                return ResourceManager.GetString("para_msgLnausSelError", resourceCulture);
            }
        }
        
        internal static string para_msgMeasProtocolFileMissing {
            get {
                return ResourceManager.GetString("para_msgMeasProtocolFileMissing", resourceCulture);
            }
        }
        
        internal static string para_msgMeasSelFileMissing {
            get {
                return ResourceManager.GetString("para_msgMeasSelFileMissing", resourceCulture);
            }
        }
        
        internal static string para_msgOpenInstrFile {
            get {
                return ResourceManager.GetString("para_msgOpenInstrFile", resourceCulture);
            }
        }
        
        internal static string para_msgOpenInstrFileFilter {
            get {
                return ResourceManager.GetString("para_msgOpenInstrFileFilter", resourceCulture);
            }
        }
        
        internal static string para_msgOpenInterpolFile {
            get {
                return ResourceManager.GetString("para_msgOpenInterpolFile", resourceCulture);
            }
        }
        
        internal static string para_msgOpenInterpolFileFilter {
            get {
                return ResourceManager.GetString("para_msgOpenInterpolFileFilter", resourceCulture);
            }
        }
        
        internal static string para_msgOpenLevelPoleFile {
            get {
                return ResourceManager.GetString("para_msgOpenLevelPoleFile", resourceCulture);
            }
        }
        
        internal static string para_msgOpenLevelPoleFileFilter {
            get {
                return ResourceManager.GetString("para_msgOpenLevelPoleFileFilter", resourceCulture);
            }
        }
        
        internal static string para_msgOpenMeasSelFile {
            get {
                return ResourceManager.GetString("para_msgOpenMeasSelFile", resourceCulture);
            }
        }
        
        internal static string para_msgOpenMeasSelFileFilter {
            get {
                return ResourceManager.GetString("para_msgOpenMeasSelFileFilter", resourceCulture);
            }
        }
        
        internal static string para_msgOpenTopoFile {
            get {
                return ResourceManager.GetString("para_msgOpenTopoFile", resourceCulture);
            }
        }
        
        internal static string para_msgOpenTopoFileFilter {
            get {
                return ResourceManager.GetString("para_msgOpenTopoFileFilter", resourceCulture);
            }
        }
        
        internal static string para_msgPointsLoadSuccess {
            get {
                return ResourceManager.GetString("para_msgPointsLoadSuccess", resourceCulture);
            }
        }
        
        internal static string para_msgProcFileMissing {
            get {
                return ResourceManager.GetString("para_msgProcFileMissing", resourceCulture);
            }
        }
        
        internal static string para_msgReplaceData {
            get {
                return ResourceManager.GetString("para_msgReplaceData", resourceCulture);
            }
        }
        
        internal static string para_msgReplacePoints {
            get {
                return ResourceManager.GetString("para_msgReplacePoints", resourceCulture);
            }
        }
        
        internal static string para_msgSaveInstrError {
            get {
                return ResourceManager.GetString("para_msgSaveInstrError", resourceCulture);
            }
        }
        
        internal static string para_msgTopoFileMissing {
            get {
                return ResourceManager.GetString("para_msgTopoFileMissing", resourceCulture);
            }
        }
        
        internal static string para_ParametersWindow {
            get {
                return ResourceManager.GetString("para_ParametersWindow", resourceCulture);
            }
        }
        
        internal static string para_tabAdjInterpol {
            get {
                return ResourceManager.GetString("para_tabAdjInterpol", resourceCulture);
            }
        }
        
        internal static string para_tabAdjLevelPole {
            get {
                return ResourceManager.GetString("para_tabAdjLevelPole", resourceCulture);
            }
        }
        
        internal static string para_tabAdjOutput {
            get {
                return ResourceManager.GetString("para_tabAdjOutput", resourceCulture);
            }
        }
        
        internal static string para_tabAdjust {
            get {
                return ResourceManager.GetString("para_tabAdjust", resourceCulture);
            }
        }
        
        internal static string para_tabApp {
            get {
                return ResourceManager.GetString("para_tabApp", resourceCulture);
            }
        }
        
        internal static string para_tabCalibrLevelPoles {
            get {
                return ResourceManager.GetString("para_tabCalibrLevelPoles", resourceCulture);
            }
        }
        
        internal static string para_tabConfig {
            get {
                return ResourceManager.GetString("para_tabConfig", resourceCulture);
            }
        }
        
        internal static string para_tabCorrInstr {
            get {
                return ResourceManager.GetString("para_tabCorrInstr", resourceCulture);
            }
        }
        
        internal static string para_tabCorrLeveling {
            get {
                return ResourceManager.GetString("para_tabCorrLeveling", resourceCulture);
            }
        }
        
        internal static string para_tabGeneral {
            get {
                return ResourceManager.GetString("para_tabGeneral", resourceCulture);
            }
        }
        
        internal static string para_tabMeasSel {
            get {
                return ResourceManager.GetString("para_tabMeasSel", resourceCulture);
            }
        }
        
        internal static string para_tabOutput {
            get {
                return ResourceManager.GetString("para_tabOutput", resourceCulture);
            }
        }
        
        internal static string para_tabPoints {
            get {
                return ResourceManager.GetString("para_tabPoints", resourceCulture);
            }
        }
        
        internal static string para_tabStochastic {
            get {
                return ResourceManager.GetString("para_tabStochastic", resourceCulture);
            }
        }
    }
}
