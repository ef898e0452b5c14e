namespace dortavel.geodesy.geosuite.Localization {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Language {
        
        /// <summary>
        ///   Looks up a localized string similar to Zentriert.
        /// </summary>
        internal static string rast_lblModeLocalMosaicCenter {
            get {
                return ResourceManager.GetString("rast_lblModeLocalMosaicCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oben Links.
        /// </summary>
        internal static string rast_lblModeLocalMosaicUpperLeft {
            get {
                return ResourceManager.GetString("rast_lblModeLocalMosaicUpperLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zentriert.
        /// </summary>
        internal static string rast_lblModeSingleCenter {
            get {
                return ResourceManager.GetString("rast_lblModeSingleCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oben links.
        /// </summary>
        internal static string rast_lblModeSingleUpperLeft {
            get {
                return ResourceManager.GetString("rast_lblModeSingleUpperLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optionen:.
        /// </summary>
        internal static string rast_lblOptions {
            get {
                return ResourceManager.GetString("rast_lblOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transformationsmodus:.
        /// </summary>
        internal static string rast_lblTransMode {
            get {
                return ResourceManager.GetString("rast_lblTransMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bildgröße wird von Programm ermittelt.
        /// </summary>
        internal static string rast_msgColImgSizeUnknown {
            get {
                return ResourceManager.GetString("rast_msgColImgSizeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler..
        /// </summary>
        internal static string rast_msgImageErrors {
            get {
                return ResourceManager.GetString("rast_msgImageErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Der Verschiebungswert des geographischen RECHTS muss eine Nummer sein..
        /// </summary>
        internal static string rast_msgImageShiftEastError {
            get {
                return ResourceManager.GetString("rast_msgImageShiftEastError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Der Verschiebungswert des geographischen HOCH muss eine Nummer sein..
        /// </summary>
        internal static string rast_msgImageShiftNorthError {
            get {
                return ResourceManager.GetString("rast_msgImageShiftNorthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die eingegeben Bildgröße ist fehlerhaft..
        /// </summary>
        internal static string rast_msgImageSizeInputError {
            get {
                return ResourceManager.GetString("rast_msgImageSizeInputError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Bildgröße wird vom Programm ermittelt. .
        /// </summary>
        internal static string rast_msgImageSizeUnknown {
            get {
                return ResourceManager.GetString("rast_msgImageSizeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Bilddateien stammen aus verschiedenen Aufnahmen..
        /// </summary>
        internal static string rast_msgImageVariousFrames {
            get {
                return ResourceManager.GetString("rast_msgImageVariousFrames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Bilddateien haben verschiedene Auflösungen..
        /// </summary>
        internal static string rast_msgImageVariousRes {
            get {
                return ResourceManager.GetString("rast_msgImageVariousRes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Die Bilddateien haben verschiedene Dimensionen..
        /// </summary>
        internal static string rast_msgImageVariousSizes {
            get {
                return ResourceManager.GetString("rast_msgImageVariousSizes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lokal.
        /// </summary>
        internal static string rast_radModeGlobalMosaic {
            get {
                return ResourceManager.GetString("rast_radModeGlobalMosaic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lokale Volltransformation.
        /// </summary>
        internal static string rast_radModeLocalMosaic {
            get {
                return ResourceManager.GetString("rast_radModeLocalMosaic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transformation über einzelne Punkte.
        /// </summary>
        internal static string rast_radModeSingle {
            get {
                return ResourceManager.GetString("rast_radModeSingle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rasteroptionen.
        /// </summary>
        internal static string rast_RasterOptionsWindow {
            get {
                return ResourceManager.GetString("rast_RasterOptionsWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zusatzangaben.
        /// </summary>
        internal static string resu_colResAttr {
            get {
                return ResourceManager.GetString("resu_colResAttr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei.
        /// </summary>
        internal static string resu_colResFile {
            get {
                return ResourceManager.GetString("resu_colResFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objektnummer.
        /// </summary>
        internal static string resu_colResId {
            get {
                return ResourceManager.GetString("resu_colResId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeile.
        /// </summary>
        internal static string resu_colResLine {
            get {
                return ResourceManager.GetString("resu_colResLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Punkttyp (LNAUS).
        /// </summary>
        internal static string resu_colResLineType {
            get {
                return ResourceManager.GetString("resu_colResLineType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Originalwert.
        /// </summary>
        internal static string resu_colResValue {
            get {
                return ResourceManager.GetString("resu_colResValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle löschen.
        /// </summary>
        internal static string resu_mnuCtxtClearAll {
            get {
                return ResourceManager.GetString("resu_mnuCtxtClearAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgewählte löschen.
        /// </summary>
        internal static string resu_mnuCtxtClearSel {
            get {
                return ResourceManager.GetString("resu_mnuCtxtClearSel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kopieren.
        /// </summary>
        internal static string resu_mnuCtxtCopy {
            get {
                return ResourceManager.GetString("resu_mnuCtxtCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nächste.
        /// </summary>
        internal static string resu_mnuCtxtNext {
            get {
                return ResourceManager.GetString("resu_mnuCtxtNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorherige.
        /// </summary>
        internal static string resu_mnuCtxtPrev {
            get {
                return ResourceManager.GetString("resu_mnuCtxtPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle markieren.
        /// </summary>
        internal static string resu_mnuCtxtSelectAll {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgewählte in Datei markieren.
        /// </summary>
        internal static string resu_mnuCtxtSelectInFile {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSelectInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sortieren nach.
        /// </summary>
        internal static string resu_mnuCtxtSort {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zusatzangaben.
        /// </summary>
        internal static string resu_mnuCtxtSortAttr {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSortAttr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungsnummer.
        /// </summary>
        internal static string resu_mnuCtxtSortDefault {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSortDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei.
        /// </summary>
        internal static string resu_mnuCtxtSortFile {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSortFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeile.
        /// </summary>
        internal static string resu_mnuCtxtSortLine {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSortLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Punkttyp (LNAUS).
        /// </summary>
        internal static string resu_mnuCtxtSortLineType {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSortLineType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Originalwert.
        /// </summary>
        internal static string resu_mnuCtxtSortValue {
            get {
                return ResourceManager.GetString("resu_mnuCtxtSortValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to nicht zutreffend.
        /// </summary>
        internal static string resu_msgColNotApplicable {
            get {
                return ResourceManager.GetString("resu_msgColNotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ergebnisse.
        /// </summary>
        internal static string resu_ResultWindow {
            get {
                return ResourceManager.GetString("resu_ResultWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle löschen.
        /// </summary>
        internal static string resu_tsClearAll {
            get {
                return ResourceManager.GetString("resu_tsClearAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kopieren.
        /// </summary>
        internal static string resu_tsCopy {
            get {
                return ResourceManager.GetString("resu_tsCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nächste.
        /// </summary>
        internal static string resu_tsNext {
            get {
                return ResourceManager.GetString("resu_tsNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorherige.
        /// </summary>
        internal static string resu_tsPrev {
            get {
                return ResourceManager.GetString("resu_tsPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgewählte markieren.
        /// </summary>
        internal static string resu_tsSelect {
            get {
                return ResourceManager.GetString("resu_tsSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle markieren.
        /// </summary>
        internal static string resu_tsSelectAll {
            get {
                return ResourceManager.GetString("resu_tsSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sie benutzen die kommerzielle Version der Software. .
        /// </summary>
        internal static string spla_msgCommercial {
            get {
                return ResourceManager.GetString("spla_msgCommercial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sie benutzen den Demoversion ({0}) der Software..
        /// </summary>
        internal static string spla_msgEvaluation {
            get {
                return ResourceManager.GetString("spla_msgEvaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dauer ({0}) wurde überschritten..
        /// </summary>
        internal static string spla_msgEvaluationDuration {
            get {
                return ResourceManager.GetString("spla_msgEvaluationDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ablaufdatum ({0}) wurde überschritten..
        /// </summary>
        internal static string spla_msgEvaluationExpiration {
            get {
                return ResourceManager.GetString("spla_msgEvaluationExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zahl der LFP-Linien ({0}) ist überschritten..
        /// </summary>
        internal static string spla_msgEvaluationFileLines {
            get {
                return ResourceManager.GetString("spla_msgEvaluationFileLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  für.
        /// </summary>
        internal static string spla_msgFor {
            get {
                return ResourceManager.GetString("spla_msgFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sie benutzen die &apos;Free&apos; Version der Software..
        /// </summary>
        internal static string spla_msgFree {
            get {
                return ResourceManager.GetString("spla_msgFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module.
        /// </summary>
        internal static string spla_msgModules {
            get {
                return ResourceManager.GetString("spla_msgModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sie benutzen eine temporäre Lizenz..
        /// </summary>
        internal static string spla_msgTemporary {
            get {
                return ResourceManager.GetString("spla_msgTemporary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ablaufdatum für temporäre Version ({0}) wurde überschritten..
        /// </summary>
        internal static string spla_msgTemporaryExpiration {
            get {
                return ResourceManager.GetString("spla_msgTemporaryExpiration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prozessname.
        /// </summary>
        internal static string thre_colStatusName {
            get {
                return ResourceManager.GetString("thre_colStatusName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objekte (Total).
        /// </summary>
        internal static string thre_colStatusObjects {
            get {
                return ResourceManager.GetString("thre_colStatusObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objekte (Gesamt/Fehler).
        /// </summary>
        internal static string thre_colStatusObjectsLnaus {
            get {
                return ResourceManager.GetString("thre_colStatusObjectsLnaus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fortschritt.
        /// </summary>
        internal static string thre_colStatusProgress {
            get {
                return ResourceManager.GetString("thre_colStatusProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prozess abbrechen.
        /// </summary>
        internal static string thre_mnuThreadsAbort {
            get {
                return ResourceManager.GetString("thre_mnuThreadsAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prozess unterbrechen.
        /// </summary>
        internal static string thre_mnuThreadsPause {
            get {
                return ResourceManager.GetString("thre_mnuThreadsPause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prozess fortfahren.
        /// </summary>
        internal static string thre_mnuThreadsResume {
            get {
                return ResourceManager.GetString("thre_mnuThreadsResume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prozesse.
        /// </summary>
        internal static string thre_ThreadsWindow {
            get {
                return ResourceManager.GetString("thre_ThreadsWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abbrechen.
        /// </summary>
        internal static string tree_btnCancel {
            get {
                return ResourceManager.GetString("tree_btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string tree_btnOk {
            get {
                return ResourceManager.GetString("tree_btnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Art.
        /// </summary>
        internal static string warn_colMsgCat {
            get {
                return ResourceManager.GetString("warn_colMsgCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungstext.
        /// </summary>
        internal static string warn_colMsgDescr {
            get {
                return ResourceManager.GetString("warn_colMsgDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei.
        /// </summary>
        internal static string warn_colMsgFile {
            get {
                return ResourceManager.GetString("warn_colMsgFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objektnummer.
        /// </summary>
        internal static string warn_colMsgId {
            get {
                return ResourceManager.GetString("warn_colMsgId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeile.
        /// </summary>
        internal static string warn_colMsgLine {
            get {
                return ResourceManager.GetString("warn_colMsgLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Originalzeile.
        /// </summary>
        internal static string warn_colMsgLines {
            get {
                return ResourceManager.GetString("warn_colMsgLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungsquelle.
        /// </summary>
        internal static string warn_colMsgSource {
            get {
                return ResourceManager.GetString("warn_colMsgSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungsnummer.
        /// </summary>
        internal static string warn_colMsgType {
            get {
                return ResourceManager.GetString("warn_colMsgType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle löschen.
        /// </summary>
        internal static string warn_mnuCtxtClearAll {
            get {
                return ResourceManager.GetString("warn_mnuCtxtClearAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgewählte löschen.
        /// </summary>
        internal static string warn_mnuCtxtClearSel {
            get {
                return ResourceManager.GetString("warn_mnuCtxtClearSel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungstyp löschen.
        /// </summary>
        internal static string warn_mnuCtxtClearType {
            get {
                return ResourceManager.GetString("warn_mnuCtxtClearType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kopieren.
        /// </summary>
        internal static string warn_mnuCtxtCopy {
            get {
                return ResourceManager.GetString("warn_mnuCtxtCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nächste.
        /// </summary>
        internal static string warn_mnuCtxtNext {
            get {
                return ResourceManager.GetString("warn_mnuCtxtNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorherige.
        /// </summary>
        internal static string warn_mnuCtxtPrevious {
            get {
                return ResourceManager.GetString("warn_mnuCtxtPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle markieren.
        /// </summary>
        internal static string warn_mnuCtxtSelectAll {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sortieren nach.
        /// </summary>
        internal static string warn_mnuCtxtSort {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Art.
        /// </summary>
        internal static string warn_mnuCtxtSortCat {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortCat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objektnummer.
        /// </summary>
        internal static string warn_mnuCtxtSortContext {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortContext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungsnummer.
        /// </summary>
        internal static string warn_mnuCtxtSortDefault {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungstext.
        /// </summary>
        internal static string warn_mnuCtxtSortDescr {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Datei.
        /// </summary>
        internal static string warn_mnuCtxtSortFile {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zeile.
        /// </summary>
        internal static string warn_mnuCtxtSortLine {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungsquelle.
        /// </summary>
        internal static string warn_mnuCtxtSortType {
            get {
                return ResourceManager.GetString("warn_mnuCtxtSortType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler.
        /// </summary>
        internal static string warn_msgError {
            get {
                return ResourceManager.GetString("warn_msgError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temporär Datei ({0}) konnte nicht gelöscht werden..
        /// </summary>
        internal static string warn_msgFileDeletionError {
            get {
                return ResourceManager.GetString("warn_msgFileDeletionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        internal static string warn_msgInfo {
            get {
                return ResourceManager.GetString("warn_msgInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Software-Grenze für Vermessung ({0}) ist überschritten. Sie können demnächst die erforderliche Lizenz ordern..
        /// </summary>
        internal static string warn_msgSoftwareLimitation {
            get {
                return ResourceManager.GetString("warn_msgSoftwareLimitation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warnung.
        /// </summary>
        internal static string warn_msgWarning {
            get {
                return ResourceManager.GetString("warn_msgWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to erledigt.
        /// </summary>
        internal static string warn_tsCboGroup0 {
            get {
                return ResourceManager.GetString("warn_tsCboGroup0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to nicht erledigt.
        /// </summary>
        internal static string warn_tsCboGroup1 {
            get {
                return ResourceManager.GetString("warn_tsCboGroup1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle löschen.
        /// </summary>
        internal static string warn_tsClearAll {
            get {
                return ResourceManager.GetString("warn_tsClearAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ausgewählte löschen.
        /// </summary>
        internal static string warn_tsClearSel {
            get {
                return ResourceManager.GetString("warn_tsClearSel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kopiere.
        /// </summary>
        internal static string warn_tsCopy {
            get {
                return ResourceManager.GetString("warn_tsCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fehler.
        /// </summary>
        internal static string warn_tsErrors {
            get {
                return ResourceManager.GetString("warn_tsErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meldungen.
        /// </summary>
        internal static string warn_tsMessages {
            get {
                return ResourceManager.GetString("warn_tsMessages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nächste.
        /// </summary>
        internal static string warn_tsNext {
            get {
                return ResourceManager.GetString("warn_tsNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vorherige.
        /// </summary>
        internal static string warn_tsPrev {
            get {
                return ResourceManager.GetString("warn_tsPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alle markieren.
        /// </summary>
        internal static string warn_tsSelectAll {
            get {
                return ResourceManager.GetString("warn_tsSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warnungen.
        /// </summary>
        internal static string warn_tsWarnings {
            get {
                return ResourceManager.GetString("warn_tsWarnings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warnungen.
        /// </summary>
        internal static string warn_WarningWindow {
            get {
                return ResourceManager.GetString("warn_WarningWindow", resourceCulture);
            }
        }
    }
}
