/*
 * Reads an Interlis 1 transfer file and the model file that describes it, passes its coordinates
 * through one or more transformers or data extractors, and writes a transformed transfer file, an
 * optional differences list and an optional model file beside the output. The constructor reads
 * the format options and gets the model name from the input transfer file. Each processing method
 * then picks the model file, possibly through rules matched per transformer type by
 * InterlisIliDefinition, and parses it into _lastIliModel. That parsed model is reused while the
 * path stays the same, ignoring case. Each run parses the input, walks the points with shared
 * progress, suspend and abort handling, computes extents with GetExtents, and passes coordinates,
 * contents, extents and model name to the output file object before saving. GetInputModelFilename
 * and GetOutputModelFilename return the model paths chosen by the last run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using dortavel.geodesy.parsers.ili;
using System.Threading;

namespace dortavel.geodesy.geosuite.transformer.formats
{
	/// <summary>
	/// Class to read/write Interlis 1 (ITF) files
	/// </summary>
	public class Interlis1File : GenericFile
	{
		// Class attributes

		/// <summary>
		///  If true all data not in LV03 are ignored
		/// </summary>
		bool _ignoreNotSwiss = false;

		/// <summary>
		/// Interlis Ili model file
		/// </summary>
		string _iliModelFile = null;

		/// <summary>
		/// Last parsed ILI model
		/// </summary>
		ILI1File _lastIliModel = null;

		/// <summary>
		/// List of interlis model transformation rules
		/// </summary>
		List<ILITransformationRule> _modelTransformationRules = new List<ILITransformationRule>();

		/// <summary>
		/// If true model file name in rules are used
		/// </summary>
		bool _useIliFileFromRules = false;

		/// <summary>
		/// If true the other model names are updates in the output file
		/// </summary>
		bool _updateIliNameWithRules = false;

		/// <summary>
		/// If true generate new ILI file
		/// </summary>
		private bool _generateOutputIli = true;

		/// <summary>
		/// If true Adalin 1.1 format
		/// </summary>
		bool _isAdalinOneOne = false;

		/// <summary>
		/// Model name in Itf
		/// </summary>
		string _itfModelName = null;

		/// <summary>
		/// File name of corresponding ili file
		/// </summary>
		string _outputIliModelFile = null;

		// Class constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filename">File name</param>
		/// <param name="format">Format information for Interlis 1 files</param>
		/// <param name="formatOptions">Actual format options</param>
		public Interlis1File(string filename, FileFormatInfo format, object[] formatOptions)
			: base(filename, format, formatOptions)
		{
			// set attributes
			_filename = filename;
			_format = format;
			_formatOptions = formatOptions;

			// set class attributes
			if (formatOptions != null && formatOptions.Length > 2)
			{
				// Options are read by position: index 0 is the format name, 1 the model file path,
				// and 2 to 5 are boolean flags. They are only read when the format name is one of
				// the two Interlis names; otherwise the field defaults stay in place.
				if (formatOptions[0].ToString() == "Interlis 1" || formatOptions[0].ToString() == "Adalin One" )
				{
					_iliModelFile = formatOptions[1].ToString();
					// The option is inverted here. When _ignoreNotSwiss ends up true, the
					// processing loops skip the Swiss coordinate check and transform every point.
					// When it is false, only points the check accepts are processed.
					_ignoreNotSwiss = !(bool)formatOptions[2];
					_useIliFileFromRules = (bool)formatOptions[3];
					_generateOutputIli = (bool)formatOptions[4];
					_updateIliNameWithRules = (bool)formatOptions[5];
					// An ordinal comparison, so only the exact name "Adalin One" switches the
					// reader into the Adalin variant. That flag is later passed to both
					// GetInterlisModelName and ParseFile.
					_isAdalinOneOne = (formatOptions[0].ToString().CompareTo("Adalin One") == 0);
				}
			}

			// get model name
			ILI1File ilimodel = null;
			// A temporary reader is built on the input only to read the model name, with no model
			// object (ilimodel stays null). The name may be null, and later code uses null to skip
			// the rule lookup and the rename.
			ITF1File tmpIliItf = new ITF1File(_filename, ref ilimodel);
			_itfModelName = tmpIliItf.GetInterlisModelName(_isAdalinOneOne);
			tmpIliItf = null;
		}

		/// <summary>
		/// Post process file
		/// </summary>
		/// <param name="transformer">Transformer to use</param>
		/// <param name="outputfile">Name of output file</param>
		/// <param name="reportfile">Name of report file</param>
		/// <param name="differencesfile">Name of file containing differences or null</param>
		/// <param name="drawingfile">Name of drawing file or null</param>
		/// <param name="maxObjectsProcessed">Optional maximum number of objects to be processed</param>
		/// <param name="progressPercentFactor">Factor to correct percent output in on the fly mode</param>
		internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
		{
			// base process
			base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

			// check reference system
			string name;
			// A result of -1 means the transformer has no usable output reference system, so
			// nothing is written and the run ends after the warning.
			int systemId = transformer.GetOutputReferenceSystemId(out name);
			if (systemId == -1)
			{
				OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null, MessageSource.Processing, null));
				return;
			}
			// This only warns and processing goes on. The warning is raised when the output system
			// id is 4258 and the returned unit name is anything other than the degree sign.
			if (systemId == 4258 && name != "°")
			{
				OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning));
			}

			// By default the output keeps the input model name; the rules below may replace it.
			string newIliName = _itfModelName;
			// get model rules
			if (_useIliFileFromRules || _updateIliNameWithRules)
			{
				// Rules are looked up by the transformer's string name and appended to the field
				// list. The list is kept across calls because the field is never cleared.
				_modelTransformationRules.AddRange(ILITransformationRule.GetModelRules(transformer.ToString()));
				if (_itfModelName != null && _modelTransformationRules.Count > 0)
				{
					InterlisIliDefinition ilidef = new InterlisIliDefinition(ref transformer, _itfModelName, ref _modelTransformationRules);
					// A rule-supplied input model file takes priority over the path from the
					// format options.
					if (ilidef.InputModelFile != null)
					{
						_iliModelFile = ilidef.InputModelFile;
					}
					else if (_iliModelFile == null )
					{
						// An empty string marks that rules were consulted but named no model file
						// and none was configured; the parse step below turns this into a rule
						// warning.
						_iliModelFile = "";
					}
					if (_updateIliNameWithRules)
					{
						// With renaming enabled, the output name and the output model file come
						// from the rule. Both may be null when no rule matched, and a null name
						// keeps the input name in the output file.
						newIliName = ilidef.OutputModelName;
						_outputIliModelFile = ilidef.OutputModelFile;
					}
				}
			}

			// parse ili model if necessary
			if (_lastIliModel == null || _lastIliModel.fileName.ToLowerInvariant() != _iliModelFile.ToLowerInvariant())
			{
				try
				{
					// The empty path marker set above stops the run here with a warning that names
					// the transfer model, before any file is opened.
					if (_iliModelFile == "")
					{
						OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliRuleError", FileProcessor.LangCulture).Replace("{NAME}", _itfModelName), _filename, MessageSource.Processing, null));
						return;
					}
					// A new model object is parsed only when there is no cached model or the
					// cached file name differs from _iliModelFile, ignoring case; otherwise the
					// earlier parse is reused.
					_lastIliModel = new ILI1File();
					_lastIliModel.ParseFile(_iliModelFile);
				}
				catch (IOException)
				{
					// Only IOException is turned into a warning here. Other exceptions from
					// ParseFile leave this method.
					OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliFileError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(_iliModelFile)), _filename, MessageSource.Processing, null, MessageImportance.Warning));
					return;
				}
			}

			// create instance ili file object
			ITF1File inputFile = new ITF1File(_filename, ref _lastIliModel);
			// Input and output readers share the same parsed model object by reference.
			ITF1File outputFile = new ITF1File(outputfile, ref _lastIliModel);

			// create file for differences
			FileStream diffStream = null;
			StreamWriter diffStreamWriter = null;

			// open input and output files
			inputFile.OpenFile(FileMode.Open, FileAccess.Read);
			outputFile.OpenFile(FileMode.Create, FileAccess.Write);
			if (differencesfile != null)
			{
				try
				{
					// If the differences file cannot be created, differencesfile is set to null,
					// so the run goes on without writing differences.
					diffStream = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
					diffStreamWriter = new StreamWriter(diffStream, Encoding.Unicode);
				}
				catch (Exception)
				{
					differencesfile = null;
				}
			}

			// register progress event
			inputFile.SetProgressSettings(0, progressPercentFactor * 0.5);
			inputFile.Progressing += new ITF1File.ProgressingEventHandler(InterlisItf_Progressing);

			// read input coordinates
			try
			{
				inputFile.ParseFile(_isAdalinOneOne);
			}
			catch (Exception ex)
			{
				// The exception message is used as a resource key with the prefix "proc_". When a
				// resource is found, {NAME} is filled from the inner exception's message.
				// Otherwise the raw message is reported with type Unknown.
				string errorString = FileProcessor.LangResx.GetString("proc_" + ex.Message, FileProcessor.LangCulture);
				if (errorString != null)
				{
					errorString = errorString.Replace("{NAME}", ex.InnerException.Message);
					OnWarning(new WarningMessage(MessageType.FileContentError, errorString, _filename, MessageSource.Processing, null));
				}
				else
				{
					OnWarning(new WarningMessage(MessageType.Unknown, ex.Message, _filename, MessageSource.Processing, null));
				}
				try
				{
					// The input file is not closed here because the finally block below closes it
					// on both paths.
					outputFile.CloseFile();
					if (diffStreamWriter != null)
					{
						diffStreamWriter.Close();
					}
					if (diffStream != null)
					{
						diffStream.Close();
					}
				}
				catch { }
				return;
			}
			finally
			{
				// Runs after both a successful parse and the early return from the catch, so the
				// input file is closed before any point is transformed.
				if (inputFile != null)
				{
					inputFile.CloseFile();
				}
			}
			// transform data
			bool flagMessage = false;
			// Returns at most maxObjectsProcessed points. flagMessage reports that the limit was
			// applied, which later triggers the limitation warning on the last point.
			Point[] points = inputFile.GetCoordinates(maxObjectsProcessed, out flagMessage);
			Point outPoint = null;
			int lastPercent = 0;
			for (int i = 0; i < points.Length; i++)
			{
				// Points that fail the Swiss check are not transformed, but _currentObjectId still
				// advances for them, so object ids stay aligned with point positions.
				if (_ignoreNotSwiss || Transformer.CheckSwissCoordinates(points[i].E, points[i].N) > -1)
				{
					// The out point is not used afterwards. The written coordinates come from
					// reportPoints, which the report call below returns.
					transformer.Execute(points[i], i, false, out outPoint);
					_procPoints++;
					// The limitation warning is raised only when the last point passes the check
					// and the count was capped. The warning records that point's index.
					if (i == points.Length - 1 && flagMessage)
					{
						OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), _filename, MessageSource.Processing, null, MessageImportance.Warning, i));
						break;
					}
				}
				_currentObjectId++;

				// update progress
				int percent = Convert.ToInt32((50 + 45 * i / points.Length) * progressPercentFactor);
				// Integer division happens before scaling: with 100 points at i = 50, 45 * 50 /
				// 100 gives 22, so percent is 72, or 36 with a factor of 0.5. Events fire only
				// when the value rises, so repeated values are not reported again.
				if (percent > lastPercent)
				{
					OnProgressing(percent, -1);
					lastPercent = percent;
				}

				// suspend handle
				if (_doSuspend)
				{
					// Suspension polls every two seconds and ends when the flag is cleared or an
					// abort is requested. The abort check below then stops the loop.
					while (_doSuspend && !_doAbort)
					{
						Thread.Sleep(2000);
					}
				}
				// abort handle
				if (_doAbort)
				{
					break;
				}
			}

			// execute report and drawing
			Point[] reportPoints = null;
			// _currentTransformer is set only for the length of the report and drawing call. The
			// returned reportPoints become the output coordinates, extents and differences below,
			// so they must match points by index.
			_currentTransformer = transformer;
			transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, false, out reportPoints);
			_currentTransformer = null;

			// get extents
			Point[] extents = GetExtents(ref reportPoints);
			// Extents are computed from the transformed report points and stored both in the
			// transfer file and later in the generated model file.
			outputFile.SetExtents(extents);

			// set model name
			if (newIliName != null)
			{
				// A null name leaves the model name in the output file as it was.
				outputFile.SetModelName(newIliName);
			}

			// set contents
			outputFile.SetContents(inputFile.GetContents());

			// close input file
			try
			{
				inputFile.CloseFile();
			}
			catch { }
			inputFile = null;

			// write differences
			if (differencesfile != null)
			{
				// Each line holds index, input E, N and H, then output minus input for each axis,
				// separated by semicolons. For example, an input E of 600000 that becomes 2600000
				// gives a difference of 2000000. The loop reads reportPoints[i] for every i.
				for (int i = 0; i < points.Length; i++)
				{
					diffStreamWriter.WriteLine(i.ToString() + ";" + points[i].E.ToString() + ";" + points[i].N.ToString() + ";" + points[i].H.ToString()
						+ ";" + ((reportPoints[i].E - points[i].E).ToString() + ";" + (reportPoints[i].N - points[i].N).ToString() + ";" + (reportPoints[i].H - points[i].H).ToString()));
				}
			}

			// create output file
			outputFile.SetCoordinates(reportPoints);
			// Coordinates must be set before saving; the output file is written from the contents,
			// extents, model name and coordinates given to it above.
			outputFile.SaveFile();

			// compute new ili file
			if (_generateOutputIli)
			{
				// The model file is named after the output: for "/data/out/parcel.itf" it becomes
				// "/data/out/parcel.ili".
				string newIliFile = Path.GetDirectoryName(outputfile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputfile) + ".ili";
				// Without a rule-supplied output model, the parsed model is written to the new
				// path with the new name and the six extent values (min E, N, H, then max E, N,
				// H). Otherwise the rule's model file is copied over any existing file. In this
				// method the field keeps the copied source path.
				if (_outputIliModelFile == null)
				{
					_outputIliModelFile = newIliFile;
					_lastIliModel.UpdateFile(_outputIliModelFile, newIliName, new double[] { extents[0].E, extents[0].N, extents[0].H , extents[1].E, extents[1].N, extents[1].H });
				}
				else
				{
					try
					{
						File.Copy(_outputIliModelFile, newIliFile, true);
					}
					catch (Exception)
					{
						// After a failed copy, the output model path is cleared, so
						// GetOutputModelFilename returns null.
						OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliFileError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(_outputIliModelFile)), _filename, MessageSource.Processing, null, MessageImportance.Warning));
						_outputIliModelFile = null;
					}
				}
			}
			else
			{
				// When no model file is generated, GetOutputModelFilename returns null.
				_outputIliModelFile = null;
			}

			//  set progress to 100 %
			OnProgressing(Convert.ToInt32(100 * progressPercentFactor), 0);

			// close files
			try
			{
				outputFile.CloseFile();
				if (diffStreamWriter != null)
				{
					diffStreamWriter.Close();
				}
				if (diffStream != null)
				{
					diffStream.Close();
				}
			}
			catch { }
			outputFile = null;
			diffStreamWriter = null;
			diffStream = null;
		}

		/// <summary>
		/// Returns the model path from the format options or as replaced by rules in the last run.
		/// It may be null, or empty when rules found no file.
		/// </summary>
		public string GetInputModelFilename()
		{
			return _iliModelFile;
		}

		/// <summary>
		/// Returns the output model path decided in the last run. It is null when no model file was
		/// generated or the copy failed.
		/// </summary>
		public string GetOutputModelFilename()
		{
			return _outputIliModelFile;
		}

		/// <summary>
		/// Get min and max of output data
		/// </summary>
		/// <param name="points">Points to evaluate</param>
		/// <returns>Minimum and maximum point</returns>
		private Point[] GetExtents(ref Point[] points)
		{
			// set default values
			double e1, e2, n1, n2, h1, h2;
			// Minimums start at double.MaxValue and maximums at double.MinValue, so the first
			// point that counts sets both bounds of its axis.
			e1 = double.MaxValue;
			e2 = double.MinValue;
			n1 = double.MaxValue;
			n2 = double.MinValue;
			h1 = double.MaxValue;
			h2 = double.MinValue;

			// iterate  through points
			for (int i = 0; i < points.Length; i++)
			{
				// Only 2D and 3D points count for E and N, and only 3D and height-only points
				// count for H. Points of any other dimension are left out of every axis.
				if (points[i].GetDimension() == Dimension.Position_2D || points[i].GetDimension() == Dimension.PositionAndHeight_3D)
				{
					if (points[i].E < e1)
					{
						e1 = points[i].E;
					}
					if (points[i].E > e2)
					{
						e2 = points[i].E;
					}
					if (points[i].N < n1)
					{
						n1 = points[i].N;
					}
					if (points[i].N > n2)
					{
						n2 = points[i].N;
					}
				}
				if (points[i].GetDimension() == Dimension.PositionAndHeight_3D || points[i].GetDimension() == Dimension.Height_1D)
				{
					if (points[i].H < h1)
					{
						h1 = points[i].H;
					}
					if (points[i].H > h2)
					{
						h2 = points[i].H;
					}
				}
			}
			// check consistance
			if (e1 > e2)
			{
				// If no point counted for an axis, its minimum is still above its maximum, and
				// both are set to zero. For example, two 2D points at E 5 and 3 give E bounds 3
				// and 5, while H becomes 0 and 0.
				e1 = 0.0;
				e2 = 0.0;
			}
			if (n1 > n2)
			{
				n1 = 0.0;
				n2 = 0.0;
			}
			if (h1 > h2)
			{
				h1 = 0.0;
				h2 = 0.0;
			}

			// return values
			return new Point[] {new Point(e1, n1, h1), new Point(e2, n2, h2)};
		}

		/// <summary>
		/// Process the file
		/// </summary>
		/// <param name="transformers">Transformers to use</param>
		/// <param name="outputfile">Name of output file</param>
		/// <param name="reportfile">Name of report file</param>
		/// <param name="differencesfile">Name of file containing differences or null</param>
		/// <param name="drawingfile">Name of drawing file or null</param>
		/// <param name="maxObjectsProcessed">Optional maximum number of objects to be processed</param>
		/// <param name="progressPercentFactor">Factor to correct percent output in on the fly mode</param>
		internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
		{
			// base process
			base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

			// check reference systems
			string newIliFile = null;
			// When a transformer's rule gives an output name, that name replaces this one, so the
			// last transformer with a rule-supplied name decides the output model name.
			string newIliName = _itfModelName;
			bool warningGiven = false;
			// Every transformer's output system is checked in order, and a -1 from any of them
			// ends the run before any file is opened.
			for (int i = 0; i < transformers.Count; i++)
			{
				Transformer transformer = transformers[i];
				string name;
				int systemId = transformer.GetOutputReferenceSystemId(out name);
				if (systemId == -1)
				{
					OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null, MessageSource.Processing, null));
					return;
				}
				// warningGiven limits the degree warning to one message, even when several
				// transformers output system 4258 without the degree unit.
				if (systemId == 4258 && name != "°" && !warningGiven)
				{
					OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning));
					warningGiven = true;
				}

				// get model file if necessary
				if (_itfModelName != null)
				{
					if (_useIliFileFromRules || _updateIliNameWithRules)
					{
						// Rules are fetched only for the first transformer's name; the later
						// transformers are matched against that same list.
						if (i == 0)
						{
							_modelTransformationRules.AddRange(ILITransformationRule.GetModelRules(transformer.ToString()));
						}
						// Only the first transformer that reaches this point sets the input model
						// file. An empty string records that rules existed but named no file.
						if (newIliFile == null && _modelTransformationRules.Count > 0)
						{
							InterlisIliDefinition ilidef = new InterlisIliDefinition(ref transformer, _itfModelName, ref _modelTransformationRules);
							if (ilidef.InputModelFile != null)
							{
								newIliFile = ilidef.InputModelFile;
							}
							else
							{
								newIliFile = "";
							}
						}
						// A second definition is built for each transformer so that each one can
						// replace the output name and output model file. One without a matching
						// rule leaves the earlier values unchanged.
						if (_updateIliNameWithRules && _modelTransformationRules.Count > 0)
						{
							InterlisIliDefinition ilidef = new InterlisIliDefinition(ref transformer, _itfModelName, ref _modelTransformationRules);
							if (ilidef.OutputModelName != null)
							{
								newIliName = ilidef.OutputModelName;
								_outputIliModelFile = ilidef.OutputModelFile;
							}
						}
					}
				}
			}
			//check if rules were available
			if (newIliFile != null && newIliFile != "")
			{
				// A model file found through rules replaces the configured path. The empty marker
				// replaces it only if no path was configured, which leads to the rule warning
				// below.
				_iliModelFile = newIliFile;
			}
			else if (newIliFile == "" && _iliModelFile == null)
			{
				_iliModelFile = "";
			}

			// parse ili model if necessary
			if (_lastIliModel == null || _lastIliModel.fileName.ToLowerInvariant() != _iliModelFile.ToLowerInvariant())
			{
				try
				{
					if (_iliModelFile == "")
					{
						OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliRuleError", FileProcessor.LangCulture).Replace("{NAME}", _itfModelName), _filename, MessageSource.Processing, null));
						return;
					}
					_lastIliModel = new ILI1File();
					_lastIliModel.ParseFile(_iliModelFile);
				}
				catch (IOException)
				{
					// This catch reports the model file's path as the warning source, not the
					// transfer file's.
					OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliFileError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(_iliModelFile)), _iliModelFile, MessageSource.Processing, null));
					return;
				}
				catch (Exception ex)
				{
					// Messages starting with "msg" are treated as resource keys with the prefix
					// "proc_", and the inner exception's message fills {NAME}. Other messages are
					// reported as they are.
					if (ex.Message.StartsWith("msg"))
					{
						OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_" + ex.Message, FileProcessor.LangCulture).Replace("{NAME}", ex.InnerException.Message), _iliModelFile, MessageSource.Processing, null));
					}
					else
					{
						OnWarning(new WarningMessage(MessageType.FileContentError, ex.Message, _iliModelFile, MessageSource.Processing, null));
					}
					return;
				}
			}

			// create instance ili file object
			ITF1File inputFile = new ITF1File(_filename, ref _lastIliModel);
			ITF1File outputFile = new ITF1File(outputfile, ref _lastIliModel);

			// create file for differences
			FileStream diffStream = null;
			StreamWriter diffStreamWriter = null;

			// open input and output files
			inputFile.OpenFile(FileMode.Open, FileAccess.Read);
			outputFile.OpenFile(FileMode.Create, FileAccess.Write);
			if (differencesfile != null)
			{
				try
				{
					diffStream = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
					diffStreamWriter = new StreamWriter(diffStream, Encoding.Unicode);
				}
				catch (Exception)
				{
					differencesfile = null;
				}
			}

			// register progress event
			inputFile.SetProgressSettings(0, progressPercentFactor * 0.5);
			inputFile.Progressing += new ITF1File.ProgressingEventHandler(InterlisItf_Progressing);

			// read input coordinates
			try
			{
				inputFile.ParseFile(_isAdalinOneOne);
			}
			catch (Exception ex)
			{
				string errorString = FileProcessor.LangResx.GetString("proc_" + ex.Message, FileProcessor.LangCulture);
				if (errorString != null)
				{
					errorString = errorString.Replace("{NAME}", ex.InnerException.Message);
					OnWarning(new WarningMessage(MessageType.FileContentError, errorString, _filename, MessageSource.Processing, null));
				}
				else
				{
					OnWarning(new WarningMessage(MessageType.Unknown, ex.Message, _filename, MessageSource.Processing, null));
				}
				// close streams
				try
				{
					// Unlike PostProcess, there is no finally block here, so each stream is closed
					// explicitly, inside its own try, before returning.
					inputFile.CloseFile();
				}
				catch { }
				try
				{
					outputFile.CloseFile();
					if (diffStreamWriter != null)
					{
						diffStreamWriter.Close();
					}
					if (diffStream != null)
					{
						diffStream.Close();
					}
				}
				catch { }
				// return
				return;
			}

			// transform data
			bool flagMessage = false;
			// startTime is taken after parsing, so the remaining-time estimate below covers only
			// the transformation loop.
			Point[] points = inputFile.GetCoordinates(maxObjectsProcessed, out flagMessage);
			DateTime startTime = DateTime.Now;
			int lastPercent = 0;
			for (int i = 0; i < points.Length; i++)
			{
				// The input values are saved before any transformer runs, so each differences line
				// compares the current result with the original input and not with the previous
				// transformer's output.
				double inpute = points[i].E;
				double inputn = points[i].N;
				double inputh = points[i].H;
				if (_ignoreNotSwiss || Transformer.CheckSwissCoordinates(points[i].E, points[i].N) > -1)
				{
					for (int t = 0; t < transformers.Count; t++)
					{
						// Transformers are chained: each one overwrites points[i] with its result,
						// which becomes the next one's input. The point's Id must parse as an
						// integer, and the zero-based index passed on is that Id minus one.
						transformers[t].Execute(points[i], int.Parse(points[i].Id.ToString()) - 1, false, out points[i]);
						if (differencesfile != null)
						{
							// With several transformers, one line is written per transformer, and
							// all these lines share the same _procPoints value as their index.
							diffStreamWriter.WriteLine(_procPoints.ToString() + ";" + inpute.ToString() + ";" + inputn.ToString() + ";" + inputh.ToString()
								+ ";" + ((points[i].E - inpute).ToString() + ";" + (points[i].N - inputn).ToString() + ";" + (points[i].H - inputh).ToString()));
						}
					}
					_procPoints++;
					if (i == points.Length - 1 && flagMessage)
					{
						OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), _filename, MessageSource.Processing, null, MessageImportance.Warning, i));
						break;
					}
				}
				_currentObjectId++;

				// update progress
				int percent = Convert.ToInt32((50 + 45 * i / points.Length) * progressPercentFactor);
				if (percent > lastPercent)
				{
					long remain = -1;
					try
					{
						// Despite its name, percRemain is the share already done. An estimate is
						// given only after 20 percent: at i = 25 of 100 with 10 seconds elapsed,
						// remain is 75 / 25 * 10 = 30 seconds. Otherwise -1 is passed.
						double percRemain = 100.0 * i / points.Length;
						if (percRemain > 20.0)
						{
							double elapsed = DateTime.Now.Subtract(startTime).TotalSeconds;
							remain = Convert.ToInt32((100.0 - percRemain) / percRemain * elapsed);
						}
					}
					catch (Exception) { }
					OnProgressing(percent, remain);
					lastPercent = percent;
				}

				// suspend handle
				if (_doSuspend)
				{
					while (_doSuspend && !_doAbort)
					{
						Thread.Sleep(2000);
					}
				}
				// abort handle
				if (_doAbort)
				{
					break;
				}
			}

			// get extents
			Point[] extents = GetExtents(ref points);
			// In this method, extents come from the points transformed in place, because no report
			// call happens before saving.
			outputFile.SetContents(inputFile.GetContents());
			outputFile.SetExtents(extents);

			// set model name
			if (newIliName != null)
			{
				outputFile.SetModelName(newIliName);
			}

			// close files
			try
			{
				// The input file and the differences stream are closed before saving; the output
				// stays open until the end.
				inputFile.CloseFile();
				if (diffStreamWriter != null)
				{
					diffStreamWriter.Close();
				}
				if (diffStream != null)
				{
					diffStream.Close();
				}
			}
			catch { }
			inputFile = null;
			diffStreamWriter = null;
			diffStream = null;

			// write output coordinates
			outputFile.SetCoordinates(points);
			// A failed save becomes a warning that names the input file, and the model file step
			// still runs.
			try
			{
				outputFile.SaveFile();
			}
			catch (Exception)
			{
				OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgFileFormatError", FileProcessor.LangCulture).Replace("{FILE}", _filename), _filename, MessageSource.Processing, null, MessageImportance.Warning));
			}
			// compute new ili file
			if (_generateOutputIli)
			{
				newIliFile = Path.GetDirectoryName(outputfile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outputfile) + ".ili";
				if (_outputIliModelFile == null)
				{
					_outputIliModelFile = newIliFile;
					_lastIliModel.UpdateFile(_outputIliModelFile, newIliName, new double[] { extents[0].E, extents[0].N, extents[0].H, extents[1].E, extents[1].N, extents[1].H });
				}
				else
				{
					try
					{
						File.Copy(_outputIliModelFile, newIliFile, true);
						// In this method, after a successful copy, the output model path is set to
						// the copy beside the output file.
						_outputIliModelFile = newIliFile;
					}
					catch (Exception)
					{
						OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliFileError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(_outputIliModelFile)), _filename, MessageSource.Processing, null, MessageImportance.Warning));
						_outputIliModelFile = null;
					}
				}
			}
			else
			{
				_outputIliModelFile = null;
			}

			// create output file
			if (drawingfile != null || reportfile != null)
			{
				// The report and drawing are created only when one of the two files is requested.
				// Each transformer is called in turn with the same paths and the processed point
				// count.
				Point[] reportPoints = null;
				for (int t = 0; t < transformers.Count; t++)
				{
					transformers[t].Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out reportPoints);
				}
			}
			OnProgressing(Convert.ToInt32(100 * progressPercentFactor), 0);
			try
			{
				outputFile.CloseFile();
			}
			catch { }
			outputFile = null;
		}

		/// <summary>
		/// Process the file
		/// </summary>
		/// <param name="extractors">Data extractors to use</param>
		/// <param name="maxObjectsProcessed">Optional maximum number of objects to be processed</param>
		internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
		{
			// The model file path is not resolved through rules here, so the path from the format
			// options or the last run is used.
			base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);

			// get model file if necessary
			if (_lastIliModel == null || _lastIliModel.fileName.ToLowerInvariant() != _iliModelFile.ToLowerInvariant())
			{
				try
				{
					// In this method, the empty path marker ends the run with a warning, but other
					// parse failures are thrown to the caller instead of being turned into
					// warnings.
					if (_iliModelFile == "")
					{
						OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgInterlisIliRuleError", FileProcessor.LangCulture).Replace("{NAME}", _itfModelName), _filename, MessageSource.Processing, null));
						return;
					}
					_lastIliModel = new ILI1File();
					_lastIliModel.ParseFile(_iliModelFile);
				}
				catch (IOException)
				{
					// The new exception's message is the model file path, and the original
					// exception is not kept.
					throw new IOException(_iliModelFile);
				}
				catch (Exception ex)
				{
					throw new Exception(ex.Message);
				}
			}

			// create instance ili file object
			ITF1File inputFile = new ITF1File(_filename, ref _lastIliModel);
			// Only an input reader is opened; extractors receive the points and no transfer file
			// is written.
			inputFile.OpenFile(FileMode.Open, FileAccess.Read);

			// register progress event
			inputFile.SetProgressSettings(0, 0.5);
			inputFile.Progressing += new ITF1File.ProgressingEventHandler(InterlisItf_Progressing);

			// read input coordinates
			try
			{
				// Any parse failure is thrown again as an IOException whose message is the
				// transfer file path. The input reader is not closed on this path.
				inputFile.ParseFile(_isAdalinOneOne);
			}
			catch (Exception)
			{
				throw new IOException(_filename);
			}

			// ectract data
			bool flagMessage = false;
			Point[] points = inputFile.GetCoordinates(maxObjectsProcessed, out flagMessage);
			// Every extractor receives an empty format string.
			string format = "";
			int lastPercent = 0;
			for (int i = 0; i < points.Length; i++)
			{
				if (_ignoreNotSwiss || Transformer.CheckSwissCoordinates(points[i].E, points[i].N) > -1)
				{
					foreach (DataExtractor extractor in extractors)
					{
						// Each extractor gets the point by reference, so it can change it before
						// the next extractor sees it. It also receives the running object id and
						// this instance.
						extractor.Execute(ref points[i], _currentObjectId, format, this);
					}
					_procPoints++;
					if (i == points.Length - 1 && flagMessage)
					{
						OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), _filename, MessageSource.Processing, null, MessageImportance.Warning, i));
						break;
					}
				}
				_currentObjectId++;
				// Without a scale factor, parsing takes the first half and the loop the second: at
				// i = 30 of 60, 50 * 30 / 60 gives 25, so progress is 75.
				int percent = Convert.ToInt32(50 + 50 * i / points.Length);
				if (percent > lastPercent)
				{
					OnProgressing(percent, -1);
					lastPercent = percent;
				}

				// suspend handle
				if (_doSuspend)
				{
					while (_doSuspend && !_doAbort)
					{
						Thread.Sleep(2000);
					}
				}
				// abort handle
				if (_doAbort)
				{
					break;
				}
			}
			try
			{
				inputFile.CloseFile();
			}
			catch { }
			inputFile = null;
		}

		/// <summary>
		/// Event handler wrapper for interlis processing event
		/// </summary>
		/// <param name="sender">Calling sender</param>
		/// <param name="e">Interlis event arguments</param>
		private void InterlisItf_Progressing(object sender, ITF1File.InterlisProcessingEventArgs e)
		{
			// Parser progress is forwarded without a remaining-time estimate (-1).
			OnProgressing(e.Percent, -1);
		}

		/// <summary>
		/// Structure with information from iv_??.ili file based on
		/// transformation type
		/// </summary>
		internal struct InterlisIliDefinition
		{
			/// <summary>
			/// Model name for input file
			/// </summary>
			public string InputModelName;

			/// <summary>
			/// Physical ili model file for input file
			/// </summary>
			public string InputModelFile;

			/// <summary>
			/// Model name for output file
			/// </summary>
			public string OutputModelName;

			/// <summary>
			/// Physical ili model file for output file
			/// </summary>
			public string OutputModelFile;

			/// <summary>
			/// Construct structure IliDefinition with given model rule
			/// </summary>
			/// <param name="transformer"></param>
			/// <param name="itfModelName"></param>
			/// <param name="modelTransformationRules"></param>
			internal InterlisIliDefinition(ref Transformer transformer, string itfModelName, ref List<ILITransformationRule> modelTransformationRules)
			{
				// init struct fields
				InputModelName = null;
				// All four fields start as null and stay null when no rule matches, which callers
				// read as "no rule found".
				InputModelFile = null;
				OutputModelName = null;
				OutputModelFile = null;

				if (itfModelName != null)
				{
					// The lookup depends on the transformer's string name. Only the two names
					// "REFRAME" and "TRANSINT" are handled; any other leaves every field null.
					if (transformer.ToString().CompareTo("REFRAME") == 0)
					{
						// case Reframe, use lv95/lv03 ref system
						string name = null;
						int id = transformer.GetOutputReferenceSystemId(out name);
						// For output system 21781 or 21782, the rule is used in reverse: a rule
						// whose output name equals the transfer model name supplies its output
						// file as the input model and its input name and file for the output. The
						// first match wins.
						if (id == 21781 || id == 21782)
						{
							foreach (ILITransformationRule transRule in modelTransformationRules)
							{
								if (transRule.NameOutput.CompareTo(itfModelName) == 0)
								{
									InputModelName = itfModelName;
									OutputModelName = transRule.NameInput;
									if (transRule.FileOutput != null)
									{
										// Backslashes in rule paths are replaced with the
										// platform's directory separator, so rule files written
										// with backslashes can be opened on other systems.
										InputModelFile = transRule.FileOutput.Replace(@"\", Path.DirectorySeparatorChar.ToString());
									}
									if (transRule.FileInput != null)
									{
										OutputModelFile = transRule.FileInput.Replace(@"\", Path.DirectorySeparatorChar.ToString());
									}
									break;
								}
							}
						}
						// case output reference system lv95
						else if (id == 2056)
						{
							// For output system 2056, the rule is used forward: a rule whose input
							// name equals the transfer model name supplies the input file, the
							// output name and the output file. Any other system id leaves the
							// fields null.
							foreach (ILITransformationRule transRule in modelTransformationRules)
							{
								if (transRule.NameInput.CompareTo(itfModelName) == 0)
								{
									InputModelName = itfModelName;
									OutputModelName = transRule.NameOutput;
									if (transRule.FileInput != null)
									{
										InputModelFile = transRule.FileInput.Replace(@"\", Path.DirectorySeparatorChar.ToString());
									}
									if (transRule.FileOutput != null)
									{
										OutputModelFile = transRule.FileOutput.Replace(@"\", Path.DirectorySeparatorChar.ToString());
									}
									break;
								}
							}
						}
					}
					else if (transformer.ToString().CompareTo("TRANSINT") == 0)
					{
						// case TransInt check source of transformation
						string source = transformer.TransformerSettings.GetDatasetName();
						// For this transformer, rules are filtered by the dataset name in its
						// settings. A null or empty name matches nothing.
						if (source != null && source != "")
						{
							foreach (ILITransformationRule transRule in modelTransformationRules)
							{
								if (transRule.Source.CompareTo(source) == 0)
								{
									// A rule matches when either of its names equals the transfer
									// model name, but the fields are always filled in the forward
									// direction. If the match was on the output name, the output
									// name stays the same as the input name.
									if (transRule.NameInput.CompareTo(itfModelName) == 0 || transRule.NameOutput.CompareTo(itfModelName) == 0)
									{
										InputModelName = itfModelName;
										OutputModelName = transRule.NameOutput;
										if (transRule.FileInput != null)
										{
											InputModelFile = transRule.FileInput.Replace(@"\", Path.DirectorySeparatorChar.ToString());
										}
										if (transRule.FileOutput != null)
										{
											OutputModelFile = transRule.FileOutput.Replace(@"\", Path.DirectorySeparatorChar.ToString());
										}
										break;
									}
								}
							}
						}
					}
				}
			}
		} // end struct InterlisIliDefinition

	} // end class Interlis1File
} // end namespace dortavel.geodesy.geosuite.transformer.formats
