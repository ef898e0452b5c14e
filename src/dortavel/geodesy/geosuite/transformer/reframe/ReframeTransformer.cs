/*
 * Converts point coordinates between Swiss LV95/LV03, UTM, ETRF93 and WGS84 frames and between
 * height frames, by driving the REFRAME and GEOREF libraries as a transformer of the surrounding
 * framework. The settings held in the base class drive every step. Execute runs an optional GEOREF
 * pre-transformation of global input to LV95, then the REFRAME step, then an optional GEOREF
 * post-transformation from LV95 to the global output frame, all under one lock. A lazily created
 * MainForm serves both dialogs and supplies the language resources for warnings and report labels.
 * The other overrides derive report HTML, LTOP content check/replace rules, output format names
 * and reference system ids from the same frame settings.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using dortavel.geodesy.georef;
using dortavel.geodesy.georef.Projections;
using dortavel.geodesy.georef.Projections.Mercator;
using dortavel.geodesy.geosuite.transformer.reframe;
using CommonSettings = dortavel.geodesy.geosuite.transformer.Properties.Settings;

namespace dortavel.geodesy.geosuite.transformer.reframe
{
	/// <summary>
	/// Data transformer plug-in: This class allows to use REFRAME within LTOP Framework.
	/// The class implements different "Transformer" functions to initialize the plug-in, 
	/// to open the UI dialog and to transform the data itself.
	/// </summary>
	public class ReframeTransformer : Transformer
	{
		/// <summary>
		/// Typed view of the base class's settings. The getter casts, so it throws
		/// InvalidCastException if the base holds settings of another type, and it yields null when
		/// none are set. DoTransformPlanimetry and DoTransformAltimetry are the members that test
		/// it for null first.
		/// </summary>
		internal ReframeSettings ReframeSettings
		{
			get { return (ReframeSettings)this.TransformerSettings; }
			set { this.TransformerSettings = value; }
		}

		/// <summary>
		/// GeorefLib
		/// </summary>
		private dortavel.geodesy.reframe.Reframe _reframeObj;
		/// <summary>
		/// Created in Execute only when the input or output frame is UTM31 or later in the frame
		/// enumeration, together with the three Transformation objects below. It stays null for
		/// transformations between frames that come before UTM31.
		/// </summary>
		private dortavel.geodesy.georef.GeorefLib _georefObj;

		/// <summary>
		/// GEOREF definitions for the global side. ETRS89 and WGS84 both use the UTM projection
		/// with their own ellipsoid and zero shift vectors, while _lv95Trans pairs the oblique
		/// projection with the Bessel ellipsoid and a nonzero shift. Every ComputeGEORef call
		/// converts between one of the first two and _lv95Trans.
		/// </summary>
		private Transformation _etrs89Trans;
		private Transformation _wgs84Trans;
		private Transformation _lv95Trans;

		/// <summary>
		/// Static ellipsoids shared by every instance; they are used only in the Transformation
		/// objects built in Execute.
		/// </summary>
		private static Ellipsoid wgs84Ell = new Ellipsoid("WGS84", 6378137, 6356752.314245);
		private static Ellipsoid grs80Ell = new Ellipsoid("GRS80", 6378137, 6356752.31414);
		private static Ellipsoid besselEll = new Ellipsoid("BESSEL_1841", 6377397.155, 6356078.962822);
		/// <summary>
		/// UTM projection with default zone 32 and a zone expression evaluated from LONGITUDE and
		/// LATITUDE. Each decimal literal inside the expression strings is assembled with the
		/// current culture's decimal separator when the type is initialized, so the strings follow
		/// that culture's number format.
		/// </summary>
		private static Projection utmProj = new Transverse(
			"UTM", "TransMerc", new DefaultZone("32", "GetUtmZone(LONGITUDE, LATITUDE)"),
			new System.Collections.ArrayList()
				{
					new Zone(0, "0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0",
						 "-183" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0" + " + (Math.Abs(ZONE) * 6" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0)",
						"5" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0E5", "GetUtmFalseNorthing(ZONE)", 0.9996)
				});
		/// <summary>
		/// Oblique projection with a single zone. Like utmProj, every decimal literal in its
		/// expression strings is built with the current culture's decimal separator during type
		/// initialization.
		/// </summary>
		private static Projection chProj = new ObliqueRosenmund(
			"SwissLV95", "SwissObliqueMerc", new DefaultZone("0", "0"),
			new System.Collections.ArrayList()
				{
					new Zone(0, "46" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0 + 57" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0/60" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0 + 8" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "66/3600" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0",
						 "7" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0 + 26" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0/60" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0 + 22" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "5/3600" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0",
						"2600000" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0", "1200000" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0", 1)
				});

		/// <summary>
		/// Dialog shared by ShowEmbeddedDialog and ShowBatchDialog. Whichever is called first
		/// creates it and later calls reuse it, so its batch flag is fixed at creation;
		/// GetSelectedFiles reads from it.
		/// </summary>
		private MainForm _form;
		/// <summary>
		/// Per-instance lock for the REFRAME/GEOREF section of Execute; each Clone is a new
		/// instance and so gets its own lock object.
		/// </summary>
		private object _threadLock = new object();

		#region constructors


		/// <summary>
		/// Constructor: empty
		/// </summary>
		public ReframeTransformer()
		{
			this.ReframeSettings = null;
			// Favorites are loaded from the settings file on every construction, including inside
			// Clone, which then overwrites them with the source instance's favorites.
			this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
		}

		/// <summary>
		/// Constructor: with REFRAME settings
		/// </summary>
		/// <param name="settings">transformation settings</param>
		public ReframeTransformer(ReframeSettings settings)
		{
			this.ReframeSettings = settings;
			this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
		}

		/// <summary>
		/// Constructor: with (generic) transformer settings
		/// </summary>
		/// <param name="settings">transformation settings</param>
		public ReframeTransformer(TransformerSettings settings)
		{
			// Explicit cast: settings of another transformer type throw InvalidCastException here,
			// while null is accepted.
			this.ReframeSettings = (ReframeSettings)settings;
			this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
		}

		#endregion // constructors


		#region "Transformer" functions

		/// <summary>
		/// Create a transformer object with the same settings and preprocessing warnings as the original.
		/// </summary>
		/// <returns></returns>
		public override dortavel.geodesy.geosuite.transformer.Transformer Clone()
		{
			// The clone receives this instance's settings and favorites and the preprocessing
			// warnings, but starts without a form and without REFRAME/GEOREF objects, so those are
			// created again on first use.
			ReframeTransformer clone = new ReframeTransformer()
			{
				ReframeSettings = this.ReframeSettings,
				Favorites = this.Favorites
			};
			clone.SetPreProcessingWarnings(base.PreProcessingWarnings);
			return clone;
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		public override string ToString()
		{
			return "REFRAME";
		}

		/// <summary>
		/// Is the transformer compatible with on-the-fly transformation?
		/// </summary>
		/// <returns>transformer mode</returns>
		public override bool IsOnTheFly()
		{
			// Execute works point by point with no file-level preparation, which is what allows
			// on-the-fly use.
			return true;
		}

		/// <summary>
		/// Should a report be generated before transformation?
		/// </summary>
		/// <returns>true: generate the report</returns>
		public override bool DoGenerateReport()
		{
			return false;
		}

		/// <summary>
		/// Should the result be opened in the default text editor?
		/// </summary>
		/// <returns>true: open the result in the text editor</returns>
		public override bool DoOpenResultInEditor()
		{
			return true;
		}

		/// <summary>
		/// Compute the distance and the bearing between the input and output coordinates?
		/// </summary>
		/// <returns>true: compute differences</returns>
		public override bool DoComputeDifferencesInputOutput()
		{
			// Reads the settings without a null test, so settings must be assigned before the
			// framework asks for differences.
			return (this.ReframeSettings.GenerateDifferencesFile);
		}

		/// <summary>
		/// Does this transformer process the X/Y coordinates?
		/// </summary>
		/// <returns>true: transform planimetric coordinates</returns>
		public override bool DoTransformPlanimetry()
		{
			// While no settings are assigned, both this flag and the altimetry flag below report
			// false.
			return (ReframeSettings != null && this.ReframeSettings.TransformPlanimetry);
		}

		/// <summary>
		/// Does this transformer process the Z coordinates?
		/// </summary>
		/// <returns>true: transform altimetric coordinates</returns>
		public override bool DoTransformAltimetry()
		{
			return (ReframeSettings != null && this.ReframeSettings.TransformAltimetry);
		}

		/// <summary>
		/// Set the UI language.
		/// </summary>
		/// <param name="langId">language ID in ISO 3 format</param>
		public override void SetUILanguage(string langId)
		{
			// Sets the static language id on MainForm, so the change is shared by every instance
			// rather than stored on this transformer.
			MainForm.LangId = langId;
		}

		/// <summary>
		/// Opens a dialog to enter the parameters for the customer transformation/functions.
		/// </summary>
		/// <returns>DialogResult</returns>
		public override DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSettingsFromMetadata, bool openParametersWindow)
		{
			// The form is created once with batch flag false; on later calls only the static
			// language is updated, so the form keeps the batch mode it was created with.
			if (_form == null)
			{
				_form = new MainForm(this, langId, false);
			}
			else
			{
				MainForm.LangId = langId;
			}

			// Settings from the caller replace the current ones before the form is filled with
			// files and metadata.
			this.ReframeSettings = (ReframeSettings)settings;

			// Coordinate and measurement file lists are merged into one list, coordinate files
			// first; either list may be null and is then skipped.
			List<string> availableFiles = new List<string>();
			if (availableCoordFiles != null)
			{
				availableFiles.AddRange(availableCoordFiles);
			}
			if (availableMeasFiles != null)
			{
				availableFiles.AddRange(availableMeasFiles);
			}
			_form.SetFiles(availableFiles.ToArray(), preselectedFiles);
			_form.SetMetadata(availableFilesMetadata, defaultSettingsFromMetadata);

			// Returns the modal result only; the files chosen in the dialog are fetched afterwards
			// through GetSelectedFiles.
			return _form.ShowDialog();
		}

		/// <summary>
		/// Opens the batch dialog.
		/// </summary>
		/// <returns>DialogResult</returns>
		public override DialogResult ShowBatchDialog(string langId)
		{
			if (_form == null)
			{
				_form = new MainForm(this, langId, true);
			}
			else
			{
				MainForm.LangId = langId;
			}
			// Batch mode passes neither available nor preselected files.
			_form.SetFiles(null, null);
			return _form.ShowDialog();
		}

		/// <summary>
		/// Gets the selected files.
		/// </summary>
		/// <returns>array of selected files</returns>
		public override string[] GetSelectedFiles()
		{
			// Null until one of the two dialogs has created the form.
			if (_form != null)
			{
				return _form.GetSelectedFiles();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the input files.
		/// </summary>
		/// <returns>array of selected input files</returns>
		public override string[] GetInputFiles()
		{
			// Input files are the same as the selected files; there is no separate input list.
			return GetSelectedFiles();
		}

		/// <summary>
		/// Gets the dependencies (reference files).
		/// </summary>
		/// <returns>list of dependencies: key=filename value=filename + type/category information separated by semicolon -
		/// the list may be null if the transformation doesn't depend on other files</returns>
		public override List<KeyValuePair<string, string>> GetDependencies()
		{
			// No reference files are needed, so the null allowed by the contract is returned.
			return null;
		}

		/// <summary>
		/// Get saved favorites of this transformer.
		/// </summary>
		/// <returns>array of favorites</returns>
		public override Favorite[] GetFavorites()
		{
			// _favorites is inherited storage. Only entries whose settings type is exactly
			// ReframeSettings are returned, since a subclass would fail the type equality. An
			// empty result becomes null rather than an empty array.
			if (_favorites != null)
			{
				List<Favorite> reframeFavorites = new List<Favorite>();
				foreach (DictionaryEntry favorite in _favorites)
				{
					if (((Favorite)favorite.Value).TransformerSettings.GetType() == typeof(ReframeSettings))
					{
						reframeFavorites.Add((Favorite)favorite.Value);
					}
				}
				if (reframeFavorites.Count > 0)
				{
					return reframeFavorites.ToArray();
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets a planimetric reference system from the coordinate magnitude.
		/// </summary>
		/// <param name="east_x_lon">Easting</param>
		/// <param name="north_y_lat">Northing</param>
		/// <returns>Planimetric frame</returns>
		public static ReframeSettings.PlanimetricFrame DetectPlanimetricFrame(double east_x_lon, double north_y_lat)
		{
			// Checks run in a fixed order and the first match wins, so a pair accepted by several
			// tests gets the earlier frame. The LV95 and LV03 border tests come first, then the
			// ETRF93 and UTM tests, and the CheckBorderLV03ZI test comes last.
			if (fineltra.CFineltra.CheckBorderLV95(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.LV95;
			}
			else if (fineltra.CFineltra.CheckBorderLV03(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.LV03_M;
			}
			else if (gpsref.CGPSref.CheckETRF93_ED(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.ETRF93_D;
			}
			else if (gpsref.CGPSref.CheckETRF93_EN(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.ETRF93_G;
			}
			else if (gpsref.CGPSref.CheckETRF93_3D(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.ETRF93;
			}
			else if (gpsref.CGPSref.CheckUTM32(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.UTM32;
			}
			else if (gpsref.CGPSref.CheckUTM31(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.UTM31;
			}
			else if (fineltra.CFineltra.CheckBorderLV03ZI(east_x_lon, north_y_lat))
			{
				return ReframeSettings.PlanimetricFrame.LV03_C;
			}

			// LV95 seems generally: LV95 has 1000 km added -> 2'1xx'xxx / 1'2xx'xxx
			// only LV03 with Y<300000 is in this range
			if (east_x_lon > 200000 && east_x_lon < 1200000 && north_y_lat > -100000 && north_y_lat < 400000)
			{
				return ReframeSettings.PlanimetricFrame.LV03_M;
			}
			else if (east_x_lon > 2200000 && east_x_lon < 3200000 && north_y_lat > 900000 && north_y_lat < 1400000)
			{
				return ReframeSettings.PlanimetricFrame.LV95;
			}

			// Execute catches this exception and turns it into a warning, leaving the input frame
			// on AutoDetect.
			throw new Exception("Unknown planimetric reference frame!");
		}

		/// <summary>
		/// Execute the transformation.
		/// </summary>
		/// <param name="pointObj">input point</param>
		/// <param name="objectId">object ID</param>
		/// <param name="ignoreWarningEvents">true: don't generate transformer warning events (also: ignore report flags)</param>
		/// <param name="outPointObj">result point</param>
		public override void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj)
		{
			object outAdditionalInfo;
			// Convenience overload that discards the additional information.
			Execute(pointObj, objectId, ignoreWarningEvents, out outPointObj, out outAdditionalInfo);
		}

		/// <summary>
		/// Execute the transformation to retrieve additional transformation information that is not part of the transformer result (i.e. calculated values).
		/// </summary>
		/// <param name="pointObj">input point</param>
		/// <param name="objectId">object ID</param>
		/// <param name="ignoreWarningEvents">true: don't generate transformer warning events (also: ignore report flags)</param>
		/// <param name="outPointObj">result point</param>
		/// <param name="outAdditionalInfo">additional transformation information that can be used by calling applications</param>
		public override void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj, out object outAdditionalInfo)
		{
			// init georef libray - only if planimetric/georeference transformation has to be done
			if (_reframeObj == null)
			{
				// The REFRAME object is created on the first call and kept for every later point.
				_reframeObj = new dortavel.geodesy.reframe.Reframe();
			}

			// Relies on the enum order: every frame at or after UTM31 goes through GEOREF, so the
			// GEOREF objects are built only when either side needs them. This initialisation
			// happens before the lock is taken.
			if (_georefObj == null && (ReframeSettings.InputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31 || ReframeSettings.OutputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31))
			{
				_georefObj = new GeorefLib("dortavel GEOREF DLL authorization");

				_etrs89Trans = new Transformation(true, "ETRS89", null, "ETRS89", null, null, null, null, null, utmProj, grs80Ell, null, new Transformation.XYZ(0, 0, 0), new Transformation.XYZ(0, 0, 0), new Transformation.XYZ(0, 0, 0), 0, new Transformation.NTv2Grid("", -1, ""), new ArrayList());
				_wgs84Trans = new Transformation(true, "WGS84", null, "WGS84", null, null, null, null, null, utmProj, wgs84Ell, null, new Transformation.XYZ(0, 0, 0), new Transformation.XYZ(0, 0, 0), new Transformation.XYZ(0, 0, 0), 0, new Transformation.NTv2Grid("", -1, ""), new ArrayList());
				_lv95Trans = new Transformation(true, "CH_LV95", null, "CH1903+", null, null, null, null, null, chProj, besselEll, null, new Transformation.XYZ(0, 0, 0), new Transformation.XYZ(674.374, 15.056, 405.346), new Transformation.XYZ(0, 0, 0), 0, new Transformation.NTv2Grid("", -1, ""), new ArrayList());
			}

			outAdditionalInfo = null;
			// Output starts as a copy of the input. All calculations work on outCoordinates, which
			// are written back with SetCoordinates only in the non-empty branch at the end.
			outPointObj = pointObj.Copy();
			double[] outCoordinates = outPointObj.GetCoordinates();

			#region body
			// refuse transformation of empty points
			if (pointObj.GetDimension() == Dimension.Undefined)
			{
				if (!ignoreWarningEvents)
				{
					// An undefined point gets this error and is returned as its unchanged copy.
					base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.GeometryMissing, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgGeometryMissing", MainForm.LangCulture), objectId));
				}
			}
			else
			{
				// issue warning if z coordinate hasn't been passed
				if (this.ReframeSettings.TransformAltimetry && pointObj.GetDimension() != Dimension.PositionAndHeight_3D && !ignoreWarningEvents)
				{
					// Only a warning: the point is still transformed with whatever third
					// coordinate the copy holds.
					base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.AltimetryMissing, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgAltimetryMissing", MainForm.LangCulture), objectId));
				}

				// Reframe is not thread-safe: We must be sure to have only one execution thread at a time
				lock (_threadLock)
				{
					// auto detection of input planimetric reference frame
					bool emptyCoordinates = false;
					if (this.ReframeSettings.InputPlaFrame == ReframeSettings.PlanimetricFrame.AutoDetect)
					{
						// A point at exactly 0/0 is remembered here, so that the frame detected
						// from it is reset to AutoDetect after the transformation.
						emptyCoordinates = outCoordinates[0] == 0 && outCoordinates[1] == 0;
						try
						{
							// The detected frame is written into the settings, so later points
							// skip detection and reuse it. If detection throws, InputPlaFrame
							// stays AutoDetect and the steps below run with that value.
							this.ReframeSettings.InputPlaFrame = DetectPlanimetricFrame(outCoordinates[0], outCoordinates[1]);
						}
						catch (Exception)
						{
							if (!ignoreWarningEvents)
							{
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.PlanimetryReferenceFrameMissing, MessageImportance.Warning, MainForm.LangResx.GetString("main_msgInputPlaUnknown", MainForm.LangCulture), objectId));
							}
						}
					}
					
					// Stays -9999 when no GEOREF switch case below matches, which is then reported
					// as a failure.
					int retVal = -9999;
					// Local copies of the frames handed to REFRAME. The GEOREF steps replace them
					// with LV95 and Ellipsoidal so that REFRAME only sees the LV95 side of a
					// global transformation, while the settings keep the chosen frames.
					ReframeSettings.PlanimetricFrame inPlaFrame = this.ReframeSettings.InputPlaFrame;
					ReframeSettings.PlanimetricFrame outPlaFrame = this.ReframeSettings.OutputPlaFrame;
					ReframeSettings.AltimetricFrame inAltFrame = this.ReframeSettings.InputAltFrame;
					ReframeSettings.AltimetricFrame outAltFrame = this.ReframeSettings.OutputAltFrame;

					// GEOREF pre-transformation (UTM/LV95/LV03 to ETRS89/WGS84)
					bool transfError = false;
					if (this.ReframeSettings.InputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31)
					{
						// GEOREF input needs ellipsoidal heights whenever heights are transformed.
						// Any other input height frame stops this point through transfError.
						if (this.ReframeSettings.TransformAltimetry && this.ReframeSettings.InputAltFrame != ReframeSettings.AltimetricFrame.Ellipsoidal)
						{
							// ignoreWarningEvents is not wished => generate error
							if (!ignoreWarningEvents)
							{
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Warning, MainForm.LangResx.GetString("main_msgInputAltError", MainForm.LangCulture), objectId));
							}

							// exit execution
							transfError = true;
						}
						else
						{
							// get ellipsoidal heights for UTM and ETRS89, because REFRAME accepts LN02 planimetry (not useful in UI yet) and orthometric heights for WGS84
							int zone = 0;
							int outZone = 0;
							switch (this.ReframeSettings.InputPlaFrame)
							{
								case ReframeSettings.PlanimetricFrame.UTM31: // UTM zone 31
									zone = 31;
									// Strips a zone prefix from the easting. For zone 32, 32500000
									// lies in [32000000, 33000000) and becomes 500000; eastings
									// without the prefix are left alone.
									if (outCoordinates[0] >= zone * 1000000 && outCoordinates[0] < (zone + 1) * 1000000)
									{
										outCoordinates[0] -= (zone * 1000000);
									}
									// zone and outZone are passed by reference; the target is
									// always LV95 in the 'PE' form.
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _etrs89Trans, ref zone, "PE", _lv95Trans, ref outZone, "PE");
									break;
								case ReframeSettings.PlanimetricFrame.UTM32: // UTM zone 32
									zone = 32;
									if (outCoordinates[0] >= zone * 1000000 && outCoordinates[0] < (zone + 1) * 1000000)
									{
										outCoordinates[0] -= (zone * 1000000);
									}
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _etrs89Trans, ref zone, "PE", _lv95Trans, ref outZone, "PE");
									break;
								case ReframeSettings.PlanimetricFrame.ETRF93: // ETRF93 rectangular XYZ
									// The string codes select the coordinate form on each side.
									// '3D', 'ED', 'EN' and 'PE' match the LTOP format suffixes
									// used by GetLtopOutputFormat, and 'PE' is always on the LV95
									// side.
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _etrs89Trans, "3D", _lv95Trans, "PE");
									break;
								case ReframeSettings.PlanimetricFrame.ETRF93_D: // ETRF93 geographic
								case ReframeSettings.PlanimetricFrame.ETRF93_DM: // ETRF93 geographic
								case ReframeSettings.PlanimetricFrame.ETRF93_DMS: // ETRF93 geographic
									// The DM and DMS variants use the same 'ED' code as decimal
									// degrees.
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _etrs89Trans, "ED", _lv95Trans, "PE");
									break;
								case ReframeSettings.PlanimetricFrame.ETRF93_G: // ETRF93 grid
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _etrs89Trans, "EN", _lv95Trans, "PE");
									break;
								case ReframeSettings.PlanimetricFrame.WGS84: // WGS84 rectangular XYZ
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _wgs84Trans, "3D", _lv95Trans, "PE");
									break;
								case ReframeSettings.PlanimetricFrame.WGS84_D: // WGS84 rectangular geographic
									retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _wgs84Trans, "ED", _lv95Trans, "PE");
									break;
							}
							// Warnings are raised only for negative return codes, and they
							// separate NaN coordinates from other GEOREF failures.
							if (retVal < 0 && !ignoreWarningEvents)
							{
								// some of the coordinates were NaN?
								if (Double.IsNaN(outCoordinates[0]) || Double.IsNaN(outCoordinates[1]) || Double.IsNaN(outCoordinates[2]))
								{
									base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.GeometryMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgGeometryMissing", MainForm.LangCulture), objectId));
								}
								else
								{
									// GEOREF failed otherwise
									base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.InternalResourceMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgInternalResourceMissing", MainForm.LangCulture), objectId));
								}

							}
							// A positive nonzero code also counts as an error, without a warning;
							// any error skips the REFRAME step below.
							transfError = retVal != 0; // true: error occured during GEOREF transformation
							// after pre-transformation: LV95
							inPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
							inAltFrame = ReframeSettings.AltimetricFrame.Ellipsoidal;
						}
					}

					// issue error if altitudes of input LV95 planimetry are non-ellipsoidal
					if (this.ReframeSettings.OutputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31 && this.ReframeSettings.TransformAltimetry && this.ReframeSettings.OutputAltFrame != ReframeSettings.AltimetricFrame.Ellipsoidal)
					{
						if (!ignoreWarningEvents)
						{
							base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Warning, MainForm.LangResx.GetString("main_msgInputAltError", MainForm.LangCulture), objectId));
						}
						transfError = true;
					}

					// REFRAME transformation 1903 <-> 1993
					if (!transfError)
					{
						if (this.ReframeSettings.OutputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31)
						{
							// REFRAME stops at LV95 when GEOREF will produce the global output
							// frame afterwards.
							outPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
						}
						try
						{
							// Frame values are cast numerically to the REFRAME library's enums, so
							// both enumerations must keep identical numeric values. A false return
							// marks an out-of-bounds point that is reported below, but the
							// computed coordinates are kept.
							bool outOfBounds = !_reframeObj.ComputeReframe(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], (dortavel.geodesy.reframe.Reframe.PlanimetricFrame)inPlaFrame, (dortavel.geodesy.reframe.Reframe.PlanimetricFrame)outPlaFrame, (dortavel.geodesy.reframe.Reframe.AltimetricFrame)inAltFrame, (dortavel.geodesy.reframe.Reframe.AltimetricFrame)outAltFrame);

							// get altimetric results for calculation of differences
							if (this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal || this.ReframeSettings.OutputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal)
							{
								double z = Double.NaN;
								string nf = null;
								switch (this.ReframeSettings.OutputAltFrame)
								{
									case ReframeSettings.AltimetricFrame.LHN95: // LHN95
										z = chgeo.v04r.CGeoid.ComputeGeoid(ref outCoordinates[2], outCoordinates[0], outCoordinates[1], chgeo.v04r.CGeoid.HeightTransformation.ComputeQuoteOnly);
										nf = " 04R";
										break;
									case ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98: // LN98
										z = chgeo.v98r.CGeoid98.ComputeGeoid(ref outCoordinates[2], outCoordinates[0], outCoordinates[1], chgeo.v98r.CGeoid98.HeightTransformation.ComputeQuoteOnly);
										nf = " 98R";
										break;
									case ReframeSettings.AltimetricFrame.Ellipsoidal: // Ellipsoidal
										// For ellipsoidal output the model follows the input
										// height frame. LHN95 or None uses the 04R model, the
										// provisional CHgeo98 frame uses the 98R model, and any
										// other input leaves z NaN.
										if (this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.LHN95 || this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.None)
										{
											z = chgeo.v04r.CGeoid.ComputeGeoid(ref outCoordinates[2], outCoordinates[0], outCoordinates[1], chgeo.v04r.CGeoid.HeightTransformation.ComputeQuoteOnly);
											nf = " 04R";
										}
										else if (this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98)
										{
											z = chgeo.v98r.CGeoid98.ComputeGeoid(ref outCoordinates[2], outCoordinates[0], outCoordinates[1], chgeo.v98r.CGeoid98.HeightTransformation.ComputeQuoteOnly);
											nf = " 98R";
										}
										break;
									case ReframeSettings.AltimetricFrame.LN02: // LN02
										if (this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal)
										{
											z = chgeo.v04r.CGeoid.ComputeGeoid(ref outCoordinates[2], outCoordinates[0], outCoordinates[1], chgeo.v04r.CGeoid.HeightTransformation.ComputeQuoteOnly);
											nf = " 04R";
										}
										break;
								}
								// A NaN z means no model was applied, so outAdditionalInfo stays
								// null.
								if (!Double.IsNaN(z))
								{
									outAdditionalInfo = new object[] { nf, z };
								}
							}

							// notify error from REFRAME
							if (outOfBounds && !ignoreWarningEvents)
							{
								// {SIGN} is '+' only for LV95 output and '-' otherwise. {COORD}
								// shows the input easting/northing with three decimals and culture
								// group separators, for example 2,600,000.000.
								string sign = "+";
								if (this.ReframeSettings.OutputPlaFrame != ReframeSettings.PlanimetricFrame.LV95)
								{
									sign = "-";
								}
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgValueOutOfBoundsChenyx06", MainForm.LangCulture).Replace("{COORD}", pointObj.E.ToString("#,##0.000") + "/" + pointObj.N.ToString("#,##0.000")).Replace("{SIGN}", sign), objectId));
							}
						}
						catch (ArgumentOutOfRangeException aorEx)
						{
							// handle Reframe exceptions
							if (aorEx.Message.IndexOf("Planimetry and altimetry") > 0) // different error message for input and output altimetry
							{
								string sign = "+";
								if (this.ReframeSettings.OutputPlaFrame != ReframeSettings.PlanimetricFrame.LV95)
								{
									sign = "-";
								}

								if (!ignoreWarningEvents)
								{
									base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgValueOutOfBoundsChenyx06", MainForm.LangCulture).Replace("{COORD}", pointObj.E.ToString("#,##0.000") + "/" + pointObj.N.ToString("#,##0.000")).Replace("{SIGN}", sign), objectId));
									base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgValueOutOfBoundsHeight", MainForm.LangCulture).Replace("{COORD}", pointObj.E.ToString("#,##0.000") + "/" + pointObj.N.ToString("#,##0.000")), objectId));
								}

							}
							else 
							{
								if (!ignoreWarningEvents)
								{
									base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgValueOutOfBoundsHeight", MainForm.LangCulture).Replace("{COORD}", pointObj.E.ToString("#,##0.000") + "/" + pointObj.N.ToString("#,##0.000")), objectId));
								}
							}
						}
						catch (IndexOutOfRangeException)
						{
							// this isnt really that exceptional as it occurs most of the time when a point is only passing by the border
							if (!ignoreWarningEvents)
							{
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Error, MainForm.LangResx.GetString("exec_msgValueOutOfBoundsHeight", MainForm.LangCulture).Replace("{COORD}", pointObj.E.ToString("#,##0.000") + "/" + pointObj.N.ToString("#,##0.000")), objectId));
							}
						}
						catch (Exception)
						{
							// Any other exception is reported as a missing internal resource. In
							// every catch case outCoordinates keep whatever values they hold at
							// that moment.
							if (!ignoreWarningEvents)
							{
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.InternalResourceMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgInternalResourceMissing", MainForm.LangCulture), objectId));
							}
						}
					}

					// GEOREF post-transformation (LV95 to ETRS89/WGS84)
					if (this.ReframeSettings.OutputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31)
					{
						transfError = false;
						int zone = 0;
						int outZone = 0;
						// get orthometric heights for WGS84 and ellipsoidal heights for UTM and ETRS89, because REFRAME accepts LN02 planimetry (not useful in UI yet)
						switch (this.ReframeSettings.OutputPlaFrame)
						{
							case ReframeSettings.PlanimetricFrame.UTM31: // UTM zone 31
								// For UTM output the zone is chosen through outZone, while the
								// input zone variable stays 0 for LV95.
								outZone = 31;
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, ref zone, "PE", _etrs89Trans, ref outZone, "PE");
								break;
							case ReframeSettings.PlanimetricFrame.UTM32: // UTM zone 32
								outZone = 32;
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, ref zone, "PE", _etrs89Trans, ref outZone, "PE");
								break;
							case ReframeSettings.PlanimetricFrame.ETRF93: // ETRF93 rectangular XYZ
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, "PE", _etrs89Trans, "3D");
								// Rectangular XYZ output always has three components, so the point
								// is marked 3D even when the input was 2D.
								outPointObj.SetDimension(Dimension.PositionAndHeight_3D);
								break;
							case ReframeSettings.PlanimetricFrame.ETRF93_D: // ETRF93 geographic
							case ReframeSettings.PlanimetricFrame.ETRF93_DM: // ETRF93 geographic
							case ReframeSettings.PlanimetricFrame.ETRF93_DMS: // ETRF93 geographic
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, "PE", _etrs89Trans, "ED");
								break;
							case ReframeSettings.PlanimetricFrame.ETRF93_G: // ETRF93 grid
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, "PE", _etrs89Trans, "EN");
								break;
							case ReframeSettings.PlanimetricFrame.WGS84: // WGS84 rectangular XYZ
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, "PE", _wgs84Trans, "3D");
								outPointObj.SetDimension(Dimension.PositionAndHeight_3D);
								break;
							case ReframeSettings.PlanimetricFrame.WGS84_D: // WGS84 rectangular geographic
								retVal = _georefObj.ComputeGEORef(ref outCoordinates[0], ref outCoordinates[1], ref outCoordinates[2], _lv95Trans, "PE", _wgs84Trans, "ED");
								break;
						}
						if (retVal < 0 && !ignoreWarningEvents)
						{
							// some of the coordinates were NaN?
							if (Double.IsNaN(outCoordinates[0]) || Double.IsNaN(outCoordinates[1]) || Double.IsNaN(outCoordinates[2]))
							{
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.GeometryMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgGeometryMissing", MainForm.LangCulture), objectId));
							}
							else
							{
								// GEOREF failed otherwise
								base.OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.InternalResourceMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgInternalResourceMissing", MainForm.LangCulture), objectId));
							}

						}
						// As in the pre-transformation, any nonzero code is an error but only
						// negative codes raise warnings.
						transfError = retVal != 0; // true: error occured during GEOREF transformation
					}

					// Only a 0/0 point that triggered detection resets the frame, so such a point
					// cannot fix the frame for the following points.
					if (emptyCoordinates)
					{
						// reset input planimetric reference frame
						this.ReframeSettings.InputPlaFrame = ReframeSettings.PlanimetricFrame.AutoDetect;
					}
				}

				// don't transform altimetry - set it to input
				if (!this.ReframeSettings.TransformAltimetry)
				{
					// Without height transformation the output height is the input height. The
					// exception is when either frame is rectangular ETRF93 or WGS84, where the
					// third coordinate is part of the position. 2D results are left as computed.
					if (outPointObj.GetDimension() == Dimension.PositionAndHeight_3D)
					{
						if (this.ReframeSettings.InputPlaFrame != ReframeSettings.PlanimetricFrame.ETRF93 && this.ReframeSettings.OutputPlaFrame != ReframeSettings.PlanimetricFrame.ETRF93 && this.ReframeSettings.InputPlaFrame != ReframeSettings.PlanimetricFrame.WGS84 && this.ReframeSettings.OutputPlaFrame != ReframeSettings.PlanimetricFrame.WGS84)
						{
							outCoordinates[2] = pointObj.H;
						}
					}
				}

				// overwrite coordinates
				outPointObj.SetCoordinates(outCoordinates);
			}
			#endregion body
		}

		/// <summary>
		/// Provides the title with logo and additional information in the report file.
		/// </summary>
		/// <param name="sw">StreamWriter</param>
		public override void WriteReportTitle(ref StreamWriter sw)
		{
			// css stays null if the file cannot be read, because any exception is swallowed; the
			// style element is then written empty.
			string[] css = null;
			try
			{
				// try to read LTOP framework's CSS file
				string transformerDirectory = Transformer.GetInstallDir();
				// The path is the install directory concatenated directly with
				// report/dortavel.css, so GetInstallDir must return a path that ends with a
				// separator.
				css = File.ReadAllLines(transformerDirectory + "report" + Path.DirectorySeparatorChar + "dortavel.css");
			}
			catch
			{
			}

			// head, CSS and title
			string reportContents = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 " + "Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n" + "<!-- dortavel GeoSuite Report 1.0 -->\n<head>\n\t" + "<title>dortavel REFRAME</title>\n\t" + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\" />\n\t" + "<style type=\"text/css\">\n";
			if (css != null)
			{
				// CSS file available - use it
				for (int c = 0; c < css.Length; c++)
				{
					reportContents += "\t\t" + css[c] + "\n";
				}
			}
			reportContents += "\t</style>\n</head>\n\n<body>\n";

			// session
			string productName = ((AssemblyProductAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
			// Only the company name is HTML-encoded. The location gets a trailing ', ' when
			// non-empty, so the cell reads 'location, date time' or just 'date time'.
			string customerCompanyName = TransformAdapter.HtmlEncode(Transformer.GetCustomerCompanyName(MainForm.LangId, MainForm.LangId));
			string customerCompanyLocation = Transformer.GetCustomerCompanyLocation(MainForm.LangId, MainForm.LangId);
			if (customerCompanyLocation != "")
			{
				customerCompanyLocation += ", ";
			}
			reportContents += "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
				"\t<tr>\n" +
				"\t\t<td width=\"50%\" align=\"left\">" + customerCompanyName + "</td>\n" +
				"\t\t<td width=\"50%\" align=\"right\">" + customerCompanyLocation + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "</td>\n" +
				"\t</tr>\n" +
				"\t<tr>\n" +
				"\t\t<td align=\"left\">" + productName + "</td>\n" +
				"\t\t<td align=\"right\">" + System.Environment.UserName + "</td>\n" +
				"\t</tr>\n" +
				"</table><br />\n";

			sw.Write(reportContents);

			// parameters
			string planimetricDecimals = "0";
			string heightDecimals = "0";
			string hectometricDecimals = "0";
			string diffDecimals = "0";
			string bearingDecimals = "0";

			// coordinates in meters
			if (CommonSettings.Default.ReportDecimalsCoord > 0)
			{
				planimetricDecimals += "." + new String('0', CommonSettings.Default.ReportDecimalsCoord);
			}

			// measurements in meters
			if (CommonSettings.Default.ReportDecimalsMeasM > 0)
			{
				heightDecimals += "." + new String('0', CommonSettings.Default.ReportDecimalsMeasM);
			}

			// measurements in centigons
			if (CommonSettings.Default.ReportDecimalsMeasG > 0)
			{
				hectometricDecimals += "." + new String('0', CommonSettings.Default.ReportDecimalsMeasG);
			}

			// differences in millimeters
			if (CommonSettings.Default.ReportDecimalsDiffMm > 0)
			{
				diffDecimals += "." + new String('0', CommonSettings.Default.ReportDecimalsDiffMm);
			}

			// differences in decimilligons
			if (CommonSettings.Default.ReportDecimalsDiffCc > 0)
			{
				bearingDecimals += "." + new String('0', CommonSettings.Default.ReportDecimalsDiffCc);
			}

			int colWidth = planimetricDecimals.Length;
			if (diffDecimals.Length > colWidth)
			{
				colWidth = diffDecimals.Length;
			}

			// summary - first block
			reportContents = "<p id=\"pla\" class=\"title1\" align=\"center\">" + MainForm.LangResx.GetString("html_planimetry", MainForm.LangCulture) + "</p>\n" +
				"<p id=\"pla_frames\" class=\"title2\">" + MainForm.LangResx.GetString("html_frames", MainForm.LangCulture) + "</p>\n" +
				"<table class=\"list\" width=\"80%\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n" +
				"\t<tr>\n" +
				"\t\t<td>" + MainForm.LangResx.GetString("html_input", MainForm.LangCulture) + "</td>\n" +
				"\t\t<td class=\"number\">" + MainForm.LangResx.GetString("html_plaFrame" + ((int)this.ReframeSettings.InputPlaFrame).ToString(), MainForm.LangCulture) + "</td>\n" +
				"\t\t<td> </td>\n" +
				"\t\t<td> </td>\n" +
				"\t\t<td> </td>\n" +
				"\t</tr>\n" +
				"\t<tr>\n" +
				"\t\t<td>" + MainForm.LangResx.GetString("html_output", MainForm.LangCulture) + "</td>\n" +
				"\t\t<td class=\"number\">" + MainForm.LangResx.GetString("html_plaFrame" + ((int)this.ReframeSettings.OutputPlaFrame).ToString(), MainForm.LangCulture) + "</td>\n" +
				"\t\t<td> </td>\n" +
				"\t\t<td> </td>\n" +
				"\t\t<td> </td>\n" +
				"\t</tr>\n";

			// reframe steps with additional transformations ("08-01" instead of "08")
			string[] steps = dortavel.geodesy.reframe.Reframe.GetReframeCalculationSteps((dortavel.geodesy.reframe.Reframe.PlanimetricFrame)this.ReframeSettings.InputPlaFrame, (dortavel.geodesy.reframe.Reframe.PlanimetricFrame)this.ReframeSettings.OutputPlaFrame, dortavel.geodesy.reframe.Reframe.AltimetricFrame.None, dortavel.geodesy.reframe.Reframe.AltimetricFrame.None);
			for (int c = 0; c < steps.Length; c++)
			{
				string[] step = steps[c].Split(',');
				if (c == 0)
				{
					reportContents += "\t<tr>\n" +
						"\t\t<td>" + MainForm.LangResx.GetString("html_dataset", MainForm.LangCulture) + "</td>\n" +
						"\t\t<td class=\"number\">";
				}
				// Each step renders as its number, the first two fields joined directly and an
				// optional third field in brackets. For example, 'a,b,c' as the first step gives
				// '1: ab (c)'. Every step needs at least two fields, steps are separated by <br
				// />, and the row closes after the last one, so an empty list writes no dataset
				// row.
				reportContents += (c + 1).ToString() + ": " + step[0] + step[1];
				if (step.Length > 2)
				{
					reportContents += " (" + step[2] + ")";
				}
				if (c == steps.Length - 1)
				{
					reportContents += "</td>\n" +
						"\t\t<td> </td>\n" +
						"\t\t<td> </td>\n" +
						"\t\t<td> </td>\n" +
						"\t</tr>\n";
				}
				else
				{
					reportContents += "<br />";
				}
			}
			reportContents += "</table>\n";

			// The summary table is assembled completely in memory before this single write.
			sw.Write(reportContents);

			// end first summary block
			sw.Write("</table>\n<br />\n");
		}

		/// <summary>
		/// Returns the replace and check rules for input content depending on transformation settings.
		/// Method applies only to LTOP REFRAME transformation format.
		/// </summary>
		/// <param name="inputFormat">input format, ME or PE</param>
		/// <param name="checkRules">rules to check that content correspond to transformation settings</param>
		/// <param name="replaceRules">rules to change content as if in output coordinate system</param>
		public override void GetLtopContentCheckReplace(string inputFormat, out List<ContentCheck.CheckRule> checkRules, out List<ContentCheck.ReplaceRule> replaceRules)
		{
			// Both out parameters are assigned on every path: checkRules here, and replaceRules
			// separately in each branch.
			checkRules = new List<ContentCheck.CheckRule>();

			// Measurement files: the rules concern observation LineId codes, given as '|'-joined
			// alternatives.
			if (inputFormat.CompareTo("LTOP_ME") == 0)
			{
				// vecInput marks geographic or grid input (EE/NN codes). It decides below whether
				// line ids are renamed to grid codes or the reverse.
				bool vecInput = false;
				if (this.ReframeSettings.TransformPlanimetry)
				{
					switch (this.ReframeSettings.InputPlaFrame)
					{
						case ReframeSettings.PlanimetricFrame.LV03_M:
						case ReframeSettings.PlanimetricFrame.LV95:
						case ReframeSettings.PlanimetricFrame.LV03_C:
						case ReframeSettings.PlanimetricFrame.UTM31:
						case ReframeSettings.PlanimetricFrame.UTM32:
						case ReframeSettings.PlanimetricFrame.ETRF93:
						case ReframeSettings.PlanimetricFrame.WGS84:
							checkRules.Add(new ContentCheck.CheckRule("GnssObservation", "LineId", "LY|LX|LH", false));
							checkRules.Add(new ContentCheck.CheckRule("TerrestrialObservation", "LineId", "YY|XX|HH", false));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_D:
						case ReframeSettings.PlanimetricFrame.ETRF93_DM:
						case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
						case ReframeSettings.PlanimetricFrame.ETRF93_G:
						case ReframeSettings.PlanimetricFrame.WGS84_D:
							checkRules.Add(new ContentCheck.CheckRule("GnssObservation", "LineId", "EE|NN|HH", false));
							checkRules.Add(new ContentCheck.CheckRule("TerrestrialObservation", "LineId", "EE|NN|HH", false));
							vecInput = true;
							break;
					}
				}
				replaceRules = new List<ContentCheck.ReplaceRule>();

				if (this.ReframeSettings.TransformPlanimetry)
				{
					switch (this.ReframeSettings.OutputPlaFrame)
					{
						case ReframeSettings.PlanimetricFrame.LV95:
						case ReframeSettings.PlanimetricFrame.LV03_M:
						case ReframeSettings.PlanimetricFrame.LV03_C:
						case ReframeSettings.PlanimetricFrame.UTM31:
						case ReframeSettings.PlanimetricFrame.UTM32:

							// Renames only when the code family changes. Geographic/grid input to
							// projected output maps EE/NN to LY/LX and YY/XX, and HH ids are left
							// as they are.
							if (vecInput)
							{
								replaceRules.Add(new ContentCheck.ReplaceRule("GnssObservation", "LineId", "EE", "LY", false));
								replaceRules.Add(new ContentCheck.ReplaceRule("GnssObservation", "LineId", "NN", "LX", false));

								replaceRules.Add(new ContentCheck.ReplaceRule("TerrestrialObservation", "LineId", "EE", "YY", false));
								replaceRules.Add(new ContentCheck.ReplaceRule("TerrestrialObservation", "LineId", "NN", "XX", false));
							}
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93:
						case ReframeSettings.PlanimetricFrame.ETRF93_D:
						case ReframeSettings.PlanimetricFrame.ETRF93_DM:
						case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
						case ReframeSettings.PlanimetricFrame.ETRF93_G:
						case ReframeSettings.PlanimetricFrame.WGS84:
						case ReframeSettings.PlanimetricFrame.WGS84_D:

							// Projected input to a global output frame maps LY/LX/LH and YY/XX to
							// EE/NN/HH; terrestrial HH already matches.
							if (!vecInput)
							{
								replaceRules.Add(new ContentCheck.ReplaceRule("GnssObservation", "LineId", "LY", "EE", false));
								replaceRules.Add(new ContentCheck.ReplaceRule("GnssObservation", "LineId", "LX", "NN", false));
								replaceRules.Add(new ContentCheck.ReplaceRule("GnssObservation", "LineId", "LH", "HH", false));

								replaceRules.Add(new ContentCheck.ReplaceRule("TerrestrialObservation", "LineId", "YY", "EE", false));
								replaceRules.Add(new ContentCheck.ReplaceRule("TerrestrialObservation", "LineId", "XX", "NN", false));
							}
							break;
					}

				}
			}
			else
			{
				// ME file must be splitted to PE header and ME contents, LTOP_TM - other name as LTOP_PE_KOORD
				if (this.ReframeSettings.TransformPlanimetry)
				{
					switch (this.ReframeSettings.InputPlaFrame)
					{
						case ReframeSettings.PlanimetricFrame.LV03_M:
						case ReframeSettings.PlanimetricFrame.LV95:
						case ReframeSettings.PlanimetricFrame.LV03_C:
						case ReframeSettings.PlanimetricFrame.UTM31:
						case ReframeSettings.PlanimetricFrame.UTM32:
							// Title type codes per input frame: the 3D, geographic-degree, minute,
							// second and grid variants each have their own code.
							checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$PK|$$PE", true));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93:
						case ReframeSettings.PlanimetricFrame.WGS84:
							checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$3D", true));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_D:
						case ReframeSettings.PlanimetricFrame.WGS84_D:
							checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$ED", true));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_DM:
							checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$EM", true));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
							checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$EL", true));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_G:
							checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$EN", true));
							break;
					}
				}
				// A second title rule depends on heights. Ellipsoidal input allows any of the
				// ellipsoidal title types, while other height frames require $$PK.
				if (this.ReframeSettings.TransformAltimetry || this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal)
				{
					if (this.ReframeSettings.InputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal)
					{
						// correct title for altimetric information
						checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$PE|$$3D|$$ED|$$EM|$$EL|$$EN", true));
					}
					else
					{
						checkRules.Add(new ContentCheck.CheckRule("title", "Type", "$$PK", true));
					}
				}

				if (this.ReframeSettings.TransformPlanimetry)
				{
					switch (this.ReframeSettings.InputPlaFrame)
					{
						case ReframeSettings.PlanimetricFrame.LV95:
							// Projected frames check CoordCode and, for UTM, ProjZone. Global
							// frames check SysCode/EllCode lists, and WGS84 allows only 84.
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "CoordCode", "LV", false));
							break;
						case ReframeSettings.PlanimetricFrame.LV03_M:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "CoordCode", "MI", false));
							break;
						case ReframeSettings.PlanimetricFrame.LV03_C:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "CoordCode", "ZI", false));
							break;
						case ReframeSettings.PlanimetricFrame.UTM31:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "CoordCode", "TM", false));
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "ProjZone", 31, false));
							break;
						case ReframeSettings.PlanimetricFrame.UTM32:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "CoordCode", "TM", false));
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "ProjZone", 32, false));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93:
						case ReframeSettings.PlanimetricFrame.ETRF93_D:
						case ReframeSettings.PlanimetricFrame.ETRF93_DM:
						case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
						case ReframeSettings.PlanimetricFrame.ETRF93_G:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "SysCode", "EF|95|85", false));
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "EllCode", "EF|95|I3|84|85", false));
							break;
						case ReframeSettings.PlanimetricFrame.WGS84:
						case ReframeSettings.PlanimetricFrame.WGS84_D:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "SysCode", "84", false));
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "EllCode", "84", false));
							break;
					}
				}

				if (this.ReframeSettings.TransformAltimetry)
				{
					switch (this.ReframeSettings.InputAltFrame)
					{
						case ReframeSettings.AltimetricFrame.LHN95:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "SourceAlt", "LN95", false));
							break;
						case ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "SourceAlt", "LN98", false));
							break;
						case ReframeSettings.AltimetricFrame.LN02:
							checkRules.Add(new ContentCheck.CheckRule("coordinate", "SourceAlt", "LN02", false));
							break;
					}
				}

				replaceRules = new List<ContentCheck.ReplaceRule>();

				// register that coordinates have been transformed into new reference frame
				if (this.ReframeSettings.TransformAltimetry && this.ReframeSettings.OutputPlaFrame < ReframeSettings.PlanimetricFrame.ETRF93)
				{
					if (this.ReframeSettings.OutputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal)
					{
						replaceRules.Add(new ContentCheck.ReplaceRule("title", "Type", null, "$$PE", true));
					}
					else
					{
						replaceRules.Add(new ContentCheck.ReplaceRule("title", "Type", null, "$$PK", true));
					}
				}
				// erfFrame records a global output frame that has already set its own EllCode, so
				// the ellipsoidal height case below does not overwrite it with 3P.
				bool erfFrame = false;
				if (this.ReframeSettings.TransformPlanimetry)
				{
					switch (this.ReframeSettings.OutputPlaFrame)
					{
						case ReframeSettings.PlanimetricFrame.LV95:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "CoordCode", null, "LV", true));
							break;
						case ReframeSettings.PlanimetricFrame.LV03_M:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "CoordCode", null, "MI", true));
							break;
						case ReframeSettings.PlanimetricFrame.LV03_C:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "CoordCode", null, "ZI", true));
							break;
						case ReframeSettings.PlanimetricFrame.UTM31:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "CoordCode", null, "TM", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "ProjZone", null, 31, true));
							break;
						case ReframeSettings.PlanimetricFrame.UTM32:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "CoordCode", null, "TM", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "ProjZone", null, 32, true));
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93:
						case ReframeSettings.PlanimetricFrame.ETRF93_D:
						case ReframeSettings.PlanimetricFrame.ETRF93_DM:
						case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
						case ReframeSettings.PlanimetricFrame.ETRF93_G:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "SysCode", null, "EF", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "EllCode", null, "95", true));
							erfFrame = true;
							break;
						case ReframeSettings.PlanimetricFrame.WGS84:
						case ReframeSettings.PlanimetricFrame.WGS84_D:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "SysCode", null, "84", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "EllCode", null, "84", true));
							erfFrame = true;
							break;
					}
					// The ProjZone rule with null values is added for every UTM31 input, and for
					// UTM32 input only when the output is not UTM. It follows any zone rule added
					// in the switch above.
					if (this.ReframeSettings.InputPlaFrame == ReframeSettings.PlanimetricFrame.UTM31 ||
						(this.ReframeSettings.InputPlaFrame == ReframeSettings.PlanimetricFrame.UTM32 &&
						this.ReframeSettings.OutputPlaFrame != ReframeSettings.PlanimetricFrame.UTM31 &&
						this.ReframeSettings.OutputPlaFrame != ReframeSettings.PlanimetricFrame.UTM32))
					{
						replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "ProjZone", null, null, false));
					}
				}

				// Height replacements: LHN95, provisional CHgeo98 and LN02 each set their
				// SourceAlt code together with EllCode 3P. Ellipsoidal output sets SourceAlt to an
				// empty string and adds 3P only for non-global frames.
				if (this.ReframeSettings.TransformAltimetry || this.ReframeSettings.OutputAltFrame == ReframeSettings.AltimetricFrame.Ellipsoidal)
				{
					switch (this.ReframeSettings.OutputAltFrame)
					{
						case ReframeSettings.AltimetricFrame.LHN95:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "SourceAlt", null, "LN95", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "EllCode", null, "3P", true));
							break;
						case ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "SourceAlt", null, "LN98", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "EllCode", null, "3P", true));
							break;
						case ReframeSettings.AltimetricFrame.LN02:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "SourceAlt", null, "LN02", true));
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "EllCode", null, "3P", true));
							break;
						case ReframeSettings.AltimetricFrame.Ellipsoidal:
							replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "SourceAlt", null, "", true));
							if (!erfFrame)
							{
								replaceRules.Add(new ContentCheck.ReplaceRule("coordinate", "EllCode", null, "3P", true));
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Returns the output format of LTOP transformer depending on output settings and input format.
		/// Method applies only to LTOP standard transformation formats.
		/// </summary>
		/// <param name="inputFormat">input format, ME, PK, PE or PEL</param>
		/// <param name="formatName">output format</param>
		/// <param name="coordLineName">output coordinate line name</param>
		public override void GetLtopOutputFormat(string inputFormat, out string formatName, out string coordLineName)
		{
			if (inputFormat.CompareTo("LTOP_ME") == 0)
			{
				// Measurement files keep their format and have no coordinate line name.
				formatName = "LTOP_ME";
				coordLineName = null;
			}
			else
			{
				// default is a rectangular format PE
				formatName = "LTOP_PE";
				// Starting value for coordinate files; the switches below override it, and output
				// frames not listed keep LTOP_PE.
				coordLineName = "coordinate";

				if (this.ReframeSettings.TransformPlanimetry)
				{
					switch (this.ReframeSettings.OutputPlaFrame)
					{
						case ReframeSettings.PlanimetricFrame.LV03_M:
						case ReframeSettings.PlanimetricFrame.LV95:
						case ReframeSettings.PlanimetricFrame.LV03_C:
						case ReframeSettings.PlanimetricFrame.UTM31:
						case ReframeSettings.PlanimetricFrame.UTM32:
							// Projected output with height transformation: ellipsoidal gives PE
							// and every other height frame gives PK. Without height transformation
							// an LTOP_P… input is kept, for example LTOP_PEL stays LTOP_PEL, while
							// any other input becomes LTOP_PE.
							if (this.ReframeSettings.TransformAltimetry)
							{
								switch (this.ReframeSettings.OutputAltFrame)
								{
									case ReframeSettings.AltimetricFrame.Ellipsoidal:
										formatName = "LTOP_PE";
										break;
									case ReframeSettings.AltimetricFrame.LHN95:
									case ReframeSettings.AltimetricFrame.LN02:
									case ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98:
									default:
										formatName = "LTOP_PK";
										break;
								}
							}
							else
							{
								if (inputFormat.StartsWith("LTOP_P"))
								{
									formatName = inputFormat;
								}
								else
								{
									formatName = "LTOP_PE";
								}
							}
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93:
						case ReframeSettings.PlanimetricFrame.WGS84:
							formatName = "LTOP_3D";
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_D:
						case ReframeSettings.PlanimetricFrame.WGS84_D:
							formatName = "LTOP_ED";
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_DM:
							formatName = "LTOP_EM";
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
							formatName = "LTOP_EL";
							break;
						case ReframeSettings.PlanimetricFrame.ETRF93_G:
							formatName = "LTOP_EN";
							break;
					}
				}
				else
				{
					// Height-only transformation: ellipsoidal output turns any LTOP_P… input into
					// LTOP_PE but keeps other formats such as LTOP_ED unchanged, and every
					// non-ellipsoidal frame gives LTOP_PK.
					switch (this.ReframeSettings.OutputAltFrame)
					{
						case ReframeSettings.AltimetricFrame.Ellipsoidal:
							if (inputFormat.StartsWith("LTOP_P"))
							{
								formatName = "LTOP_PE";
							}
							else
							{
								formatName = inputFormat;
							}
							break;
						case ReframeSettings.AltimetricFrame.LHN95:
						case ReframeSettings.AltimetricFrame.LN02:
						case ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98:
						default:
							formatName = "LTOP_PK";
							break;
					}
				}
			}
		}

		/// <summary>
		/// Get the EPSG ID of the input reference system.
		/// </summary>
		/// <param name="unit">the coordinate unit</param>
		/// <returns>EPSG ID</returns>
		public override int GetInputReferenceSystemId(out string unit)
		{
			// Both reference-system getters map the settings' frame through the same table below.
			return GetReferenceSystemId(this.ReframeSettings.InputPlaFrame, out unit);
		}

		/// <summary>
		/// Get the EPSG ID of the output reference system.
		/// </summary>
		/// <param name="unit">the coordinate unit</param>
		/// <returns>EPSG ID</returns>
		public override int GetOutputReferenceSystemId(out string unit)
		{
			return GetReferenceSystemId(this.ReframeSettings.OutputPlaFrame, out unit);
		}

		/// <summary>
		/// Maps a frame to its EPSG id and coordinate unit, where -1 means no id is given. The
		/// three ETRF93 geographic variants share one id and differ only in the unit string. Frames
		/// not listed, such as AutoDetect, fall through to -1 with a null unit.
		/// </summary>
		private int GetReferenceSystemId(ReframeSettings.PlanimetricFrame planimetricFrame, out string unit)
		{
			unit = null;
			switch (planimetricFrame)
			{
				case ReframeSettings.PlanimetricFrame.LV95:
					unit = "m";
					return 2056;
				case ReframeSettings.PlanimetricFrame.LV03_M:
					unit = "m";
					return 21781;
				case ReframeSettings.PlanimetricFrame.LV03_C:
					unit = "m";
					return 21782;
				case ReframeSettings.PlanimetricFrame.UTM31:
					unit = "m";
					return 25831;
				case ReframeSettings.PlanimetricFrame.UTM32:
					unit = "m";
					return 25832;
				case ReframeSettings.PlanimetricFrame.ETRF93:
				case ReframeSettings.PlanimetricFrame.WGS84:
					unit = "m";
					return -1; // not available so far
				case ReframeSettings.PlanimetricFrame.ETRF93_D:
					unit = "°"; // decimal degrees
					return 4258;
				case ReframeSettings.PlanimetricFrame.ETRF93_DM:
					unit = "°'"; // sexagesimal degrees/minutes
					return 4258;
				case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
					unit = "°'\""; // sexagesimal degrees/minutes/seconds
					return 4258;
				case ReframeSettings.PlanimetricFrame.ETRF93_G:
					unit = "g"; // gon
					return -1;
				case ReframeSettings.PlanimetricFrame.WGS84_D:
					unit = "°"; // decimal degrees
					return 4327; // rectangular ecef WGS84, dms ecef WGS84 is 4326
			}
			return -1;
		}

		#endregion "Transformer" functions
	}
}
