using System;
using System.Globalization;

namespace dortavel.geodesy.geosuite.transformer.reframe
{
	/// <summary>
	/// REFRAME specific transformation settings: the input and output frames of planimetry and heights.
	/// </summary>
	[Serializable]
	public class ReframeSettings : TransformerSettings
	{
		/// <summary>
		/// Planimetric frames. The first ten are in the order of dortavel.geodesy.reframe.Reframe.PlanimetricFrame,
		/// to which they are cast; from UTM31 on GEOREF works before and after REFRAME.
		/// </summary>
		public enum PlanimetricFrame { LV03_M, LV95, LV03_C, UTM31, UTM32, ETRF93, ETRF93_D, ETRF93_DM, ETRF93_DMS, ETRF93_G, WGS84, WGS84_D, AutoDetect }

		/// <summary>
		/// Altimetric frames, in the order of dortavel.geodesy.reframe.Reframe.AltimetricFrame.
		/// </summary>
		public enum AltimetricFrame { LN02, LHN95, Ellipsoidal, LHN95_Prov_CHgeo98, None }

		#region Variables

		private PlanimetricFrame _inputPlaFrame = PlanimetricFrame.LV03_M;
		private PlanimetricFrame _outputPlaFrame = PlanimetricFrame.LV95;
		private AltimetricFrame _inputAltFrame = AltimetricFrame.LN02;
		private AltimetricFrame _outputAltFrame = AltimetricFrame.LN02;
		private bool _generateDiffFile = false;

		#endregion

		#region Properties

		/// <summary>
		/// Input planimetric frame.
		/// </summary>
		public PlanimetricFrame InputPlaFrame { get { return _inputPlaFrame; } set { _inputPlaFrame = value; } }

		/// <summary>
		/// Output planimetric frame.
		/// </summary>
		public PlanimetricFrame OutputPlaFrame { get { return _outputPlaFrame; } set { _outputPlaFrame = value; } }

		/// <summary>
		/// Input altimetric frame.
		/// </summary>
		public AltimetricFrame InputAltFrame { get { return _inputAltFrame; } set { _inputAltFrame = value; } }

		/// <summary>
		/// Output altimetric frame.
		/// </summary>
		public AltimetricFrame OutputAltFrame { get { return _outputAltFrame; } set { _outputAltFrame = value; } }

		/// <summary>
		/// Generate differences file.
		/// </summary>
		public bool GenerateDifferencesFile { get { return _generateDiffFile; } set { _generateDiffFile = value; } }

		/// <summary>
		/// The planimetry is transformed when input and output frames differ.
		/// </summary>
		public bool TransformPlanimetry { get { return _inputPlaFrame != _outputPlaFrame; } }

		/// <summary>
		/// The heights are transformed when input and output frames differ.
		/// </summary>
		public bool TransformAltimetry { get { return _inputAltFrame != _outputAltFrame; } }

		#endregion

		#region Methods

		/// <summary>
		/// Compare object with other object: 0 when all frames and options are equal, else -1.
		/// </summary>
		public override int CompareTo(object obj)
		{
			ReframeSettings other = obj as ReframeSettings;
			if (other != null && other._inputPlaFrame == _inputPlaFrame && other._outputPlaFrame == _outputPlaFrame &&
				other._inputAltFrame == _inputAltFrame && other._outputAltFrame == _outputAltFrame && other._generateDiffFile == _generateDiffFile)
			{
				return 0;
			}
			return -1;
		}

		/// <summary>
		/// Only a constant shift between the Swiss projected frames (LV03 military/civil, LV95) moves images (2 = all modes).
		/// </summary>
		public override int CompatibilityWithRasterTransformation
		{
			get { return (_inputPlaFrame < PlanimetricFrame.UTM31 && _outputPlaFrame < PlanimetricFrame.UTM31) ? 2 : -1; }
		}

		/// <summary>
		/// Offset between the false origins of the Swiss projected frames (LV03 civil 0/0, LV03 600000/200000, LV95 2600000/1200000).
		/// </summary>
		public override double[] GetCoordinatesOffset()
		{
			double[] retVal = new double[3];
			if (CompatibilityWithRasterTransformation > -1)
			{
				double[] originE = { 600000, 2600000, 0 }, originN = { 200000, 1200000, 0 };
				retVal[0] = originE[(int)_outputPlaFrame] - originE[(int)_inputPlaFrame];
				retVal[1] = originN[(int)_outputPlaFrame] - originN[(int)_inputPlaFrame];
			}
			return retVal;
		}

		/// <summary>
		/// String representation of settings, e.g. for the favourites: the frames that change.
		/// </summary>
		public override string ToString()
		{
			string retVal = "";
			if (TransformPlanimetry)
			{
				retVal += FrameName(true, (int)_inputPlaFrame) + " > " + FrameName(true, (int)_outputPlaFrame);
			}
			if (TransformAltimetry)
			{
				retVal += (retVal != "" ? " / " : "") + FrameName(false, (int)_inputAltFrame) + " > " + FrameName(false, (int)_outputAltFrame);
			}
			return retVal;
		}

		/// <summary>
		/// Detailed string representation of settings (log file).
		/// </summary>
		public override string ToDetailedString(int padLeft, int lineWidth, bool writeFullPaths)
		{
			CultureInfo culture = MainForm.LangCulture;
			string pad = new string(' ', padLeft), yes = MainForm.LangResx.GetString("log_msgYes", culture).ToLower(), no = MainForm.LangResx.GetString("log_msgNo", culture).ToLower();
			string retVal = pad + MainForm.LangResx.GetString("main_chkPla", culture).PadRight(padLeft * 3) + (TransformPlanimetry ? yes : no) + "\r\n";
			retVal += pad + pad + MainForm.LangResx.GetString("main_lblInPlaFrame", culture).PadRight(padLeft * 4) +
				(_inputPlaFrame == PlanimetricFrame.AutoDetect ? MainForm.LangResx.GetString("log_msgAutoDetect", culture) : FrameName(true, (int)_inputPlaFrame)) + "\r\n";
			retVal += pad + pad + MainForm.LangResx.GetString("main_lblOutPlaFrame", culture).PadRight(padLeft * 4) + FrameName(true, (int)_outputPlaFrame) + "\r\n";
			retVal += pad + MainForm.LangResx.GetString("main_chkAlt", culture).PadRight(padLeft * 3) + (TransformAltimetry ? yes : no) + "\r\n";
			retVal += pad + pad + MainForm.LangResx.GetString("main_lblInAltFrame", culture).PadRight(padLeft * 4) + FrameName(false, (int)_inputAltFrame) + "\r\n";
			retVal += pad + pad + MainForm.LangResx.GetString("main_lblOutAltFrame", culture).PadRight(padLeft * 4) + FrameName(false, (int)_outputAltFrame) + "\r\n";
			if (_inputPlaFrame != PlanimetricFrame.AutoDetect)
			{
				string[] steps = dortavel.geodesy.reframe.Reframe.GetReframeCalculationSteps((dortavel.geodesy.reframe.Reframe.PlanimetricFrame)_inputPlaFrame, (dortavel.geodesy.reframe.Reframe.PlanimetricFrame)_outputPlaFrame,
					(dortavel.geodesy.reframe.Reframe.AltimetricFrame)_inputAltFrame, (dortavel.geodesy.reframe.Reframe.AltimetricFrame)_outputAltFrame);
				if (steps != null)
				{
					retVal += pad + MainForm.LangResx.GetString("log_msgDatasets", culture).PadRight(padLeft * 3) + String.Join(" / ", steps).Replace(",", " ") + "\r\n";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Return type of transformer.
		/// </summary>
		public override Type GetTransformerType()
		{
			return typeof(ReframeTransformer);
		}

		/// <summary>
		/// Name of a planimetric or altimetric frame (main_msgPlaFrame0.., main_msgAltFrame0..).
		/// </summary>
		private static string FrameName(bool planimetric, int frame)
		{
			return MainForm.LangResx.GetString((planimetric ? "main_msgPlaFrame" : "main_msgAltFrame") + frame.ToString(), MainForm.LangCulture);
		}

		#endregion
	}
}
